/*
 * Spins the object 5 degrees about its local z axis every frame, so the speed follows the frame
 * rate.
 */
using UnityEngine;

public class RotatePanel : MonoBehaviour {
	
	void Update () {
		transform.Rotate(new Vector3(0.0f,0.0f,5.0f));
	}
}
