using UnityEngine;

/// <summary>
/// Follows the target, keeping the offset it had when the target was set.
/// </summary>
public class CameraControllerScript : MonoBehaviour {

	Transform target;
	Vector3 offset;

	public void SetTarget(Transform target)
	{
		this.target = target;
		offset = transform.position - target.position;
	}

	void LateUpdate()
	{
		if (target != null) {
			transform.position = target.position + offset;
		}
	}
}
