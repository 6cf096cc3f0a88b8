/*
 * Plays the home BGM when the scene starts, and asks MainManager to show its exit window whenever
 * Escape is pressed.
 */
using UnityEngine;

public class Title : MonoBehaviour {

	[SerializeField]
	private GameObject loadPanel;

	private bool touch;
	
	void Start () 
	{
		MainManager.instance.SetBGM (MainManager.BgmType.Home);

	}

	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			MainManager.instance.ExitWindow();
		}
	}


}
