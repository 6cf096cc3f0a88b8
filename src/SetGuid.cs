/*
 * Handles the aiming guide. It detects clicks on the guide, turns an x position into a yaw applied
 * to rotateObj, and resets that object's position, rotation and active state.
 */
using UnityEngine;



// This class controls the Guid, that appears while current player is selecting where to bowl first
public class SetGuid : MonoBehaviour {

    public GameObject rotateObj;

    public Camera camera;

	bool mouseClickedOnGuid;

	Vector3 guidDefaultPosition = new Vector3 ();

	public MessageWindow[] windowList;

	public bool IsMouseClickedOnGuid()
	{
		return mouseClickedOnGuid;
	}
	
	
	public void SetMouseClickedOnGuid(bool result)
	{
		mouseClickedOnGuid = result;
	}	

	// Use this for initialization
	void Start () {
        windowList = UnityEngine.Object.FindObjectsOfType<MessageWindow>();
        // Recorded so that ResetGuid can put rotateObj back here.
        guidDefaultPosition = rotateObj.transform.position;
	}
	
	
	void Update () {
		bool flag = false;
		for( int i = 0; i < windowList.Length; i++ )
		{
			if( windowList[i].openFlag == true )
			{
				flag = true;
				break;
			}
		}
		
		// Uses the same click test as the ball: clicks are ignored while any message window is
		// open, and the flag is set only when this object's collider is the first hit.
		if( flag == false && Input.GetMouseButtonDown( 0 ) )
		{
			Ray ray;
			RaycastHit hit;
			ray = camera.ScreenPointToRay(Input.mousePosition);
			
			if (Physics.Raycast(ray, out hit)){
				// check if mouse clicked on the guid at all
				if( hit.collider == GetComponent<Collider>() ) {
					mouseClickedOnGuid = true;
				}
			}
		}

	}
	
	public float GetAim( Vector3 p1 )
	{
		// For example, p1.x 0 gives atan2(1,0) = 90°, so the yaw is -90+64 = -26. p1.x 1 gives
		// 45°, so the yaw is 19. A larger x raises the yaw, and the same angle is both applied and
		// returned.
		float direction = ( Mathf.Atan2( 1, p1.x ) * Mathf.Rad2Deg );
						
		rotateObj.transform.eulerAngles = 
			new Vector3( 0.0f, (-direction) + 64.0f, 0.0f );
		
		direction = ( -direction ) + 64.0f;
		
		return direction;
	}

    public void ResetGuid()
    {
        rotateObj.transform.position = guidDefaultPosition;
        rotateObj.transform.eulerAngles = Vector3.zero;

        rotateObj.SetActive(true);

    }
	
}
