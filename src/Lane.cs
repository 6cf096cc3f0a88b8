/*
 * A lane piece is drawn while life is positive and becomes solid only once life reaches zero or
 * below. Init sets both counts, and Reset restores life.
 */
using UnityEngine;

public class Lane : MonoBehaviour {
	
	public BoxCollider collider;
	public MeshRenderer renderer;
	
	public int initlife = 10;
	public int life = 10;
	
	void Update()
	{
		collider.enabled = life <= 0;
		renderer.enabled = life > 0;
		
	}
	public void Init(int life)
	{
		this.initlife = life;
		this.life = life;
	}

	public void Reset()
	{
		this.life = initlife;
	}
	
	
}
