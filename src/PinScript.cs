/*
 * Reacts to collisions on a pin. A hit by the object named strike_ball pushes the pin toward -z
 * and spins it about x. Any hit by that ball or by a pin with a listed name plays the pin's sound
 * when the impact is hard enough.
 */
using UnityEngine;

/// <summary>
/// If this script finds a ball impact, the torque to the matching direction is applied.
/// Therefore, this is the most sensitive hook for realistic bowling.
/// </summary>
public class PinScript : MonoBehaviour {
	
	private Rigidbody _rigidbody;
	
	private AudioSource _audioSource;

	void Start () {
		_rigidbody = GetComponent<Rigidbody>();
		_audioSource = GetComponent<AudioSource>();
		// The volume is read once here, so later changes to SEVolume do not reach pins that have
		// already started.
		_audioSource.volume = MainManager.instance.SEVolume;
	}
	
	void Update () {
	
	}
	
	void OnCollisionEnter ( Collision theCollision)
	{
		if (theCollision.gameObject.name == "strike_ball") {
			// Each call is a VelocityChange, so mass is ignored. Together the calls add -280 to
			// the angular velocity about x and -4.0 to the linear z velocity.
			_rigidbody.AddTorque (-80, 0, 0, ForceMode.VelocityChange);
			_rigidbody.AddForce (0, 0, -1.1f, ForceMode.VelocityChange);
			_rigidbody.AddTorque (-200, 0, 0, ForceMode.VelocityChange);
			_rigidbody.AddForce (0, 0, -2.9f, ForceMode.VelocityChange);
			_rigidbody.freezeRotation = false;
		}

		if (theCollision.gameObject.name == "strike_ball" || theCollision.gameObject.name == "pin_1"
			|| theCollision.gameObject.name == "pin_2" || theCollision.gameObject.name == "pin_3"
			|| theCollision.gameObject.name == "pin_4" || theCollision.gameObject.name == "pin_5"
			|| theCollision.gameObject.name == "pin_6" || theCollision.gameObject.name == "pin_7"
			|| theCollision.gameObject.name == "pin_8" || theCollision.gameObject.name == "pin_9"
			|| theCollision.gameObject.name == "pin_10") {
			// A relative speed above 2 is required, and a clip that is already playing is not
			// restarted by overlapping hits.
			if (theCollision.relativeVelocity.magnitude > 2 && _audioSource.isPlaying == false) 
			{
				_audioSource.Play ();
				
			}
		}
	}
	
	void setSoundFlagFalse()
	{
		GetComponent<AudioSource>().mute = true;
	}
	
	void setSoundFlagTrue()
	{
		GetComponent<AudioSource>().mute = false;
	}
}
