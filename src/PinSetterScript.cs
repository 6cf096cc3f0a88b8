using UnityEngine;

/// <summary>
/// PinSetterScript control the animation.
/// The "PinSetter" animation is played once each time the flag "doAnimation" is set to 'true'.
/// </summary>
public class PinSetterScript : MonoBehaviour {
	
	
	private bool doAnimation;
		
	void Start () {
	}
	
	/// <summary>
	/// The clip starts only when it is not already playing; a request made mid-play waits until it
	/// has finished.
	/// </summary>
	void FixedUpdate () 
	
	{
		if(doAnimation && GetComponent<Animation>().isPlaying == false)
		{
			GetComponent<Animation>().Play ("PinSetter");
			
			
			doAnimation = false;

				}
	}
	public void setDoAnimation(bool flag)
	{
		doAnimation = flag;
	}
}
