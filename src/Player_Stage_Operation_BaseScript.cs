using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Player_Stage_Operation_BaseScript : MonoBehaviour {

    bool isThisPlayerTurn;

    public Ball_Stage_Script ballScript;
    public SetGuid setGuidScript;

    //Variables needed by Input Control System
    private bool mouseBeingDragged = false; //Used to detect when the ball is being dragged

    private Vector2 ballPosition2D_BeforeDragging; //To determine velocity
    private Vector2 ballPosition2D_AfterDragging;
    private Vector2 guidPosition2D_BeforeDragging;

    private Vector2 prev2DMouseCursor;
    private bool mouseReleasedForVelocity = false;
    private float currentBallPos2D_y;

    public void setIsThisPlayerTurn(bool tag)
    {
        isThisPlayerTurn = tag;
    }

    // Use this for initialization
    void Start()
    {
        ballScript = (Ball_Stage_Script)FindObjectOfType(typeof(Ball_Stage_Script));
        setGuidScript = (SetGuid)FindObjectOfType(typeof(SetGuid));

        //Initialize the Input Control System variables
        mouseBeingDragged = false;
        mouseReleasedForVelocity = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isThisPlayerTurn)
            return;
        if (Input.GetMouseButtonDown(0)) //Mouse click event has occured (the left button of the mouse is clicked)
        {
            if (ballScript.IsMouseClickedOnBall())
            {
                //Update the position
                ballPosition2D_BeforeDragging = Input.mousePosition;
            }
            mouseBeingDragged = true; //After the mouse click, we assume that it is dragging
            prev2DMouseCursor = Input.mousePosition;
        }

        if (Input.GetMouseButtonUp(0)) //Mouse Release Event is considered here, after mouse has been released
        {
            // Only a release that started on the ball yields a throw; FixedUpdate consumes the
            // flag.
            if (ballScript.IsMouseClickedOnBall())
            {
                ballPosition2D_AfterDragging = Input.mousePosition;
                mouseReleasedForVelocity = true;
            }

            if (setGuidScript.IsMouseClickedOnGuid())
            {
                guidPosition2D_BeforeDragging = Input.mousePosition;
            }

            // These flags are cleared after the checks above, because those checks still need the
            // clicked state.
            mouseBeingDragged = false; //No longer dragging is assumed
            ballScript.SetMouseClickedOnBall(false); //No longer trace the ball
            setGuidScript.SetMouseClickedOnGuid(false);
        }

        //Check to see if the ball has been clicked and also mouse was being dragged
		if (ballScript.IsMouseClickedOnBall() && mouseBeingDragged == true) {
			float dist_x = Input.mousePosition.x - prev2DMouseCursor.x;
			float dist_y = Input.mousePosition.y - prev2DMouseCursor.y;

			// Only near-horizontal moves slide the ball. A step with 20 px or more of vertical
			// drift, or under 2 px sideways, leaves prev2DMouseCursor unchanged, so the offset
			// keeps building from the last accepted point.
			if (Mathf.Abs (dist_y) < 20 && Mathf.Abs (dist_x) >= 2) {
				ballScript.MoveHorizontally (dist_x);
				// Keeps the aim guide's pivot on the ball's x after it slides.
				setGuidScript.rotateObj.transform.position = new Vector3 (ballScript.transform.position.x, setGuidScript.rotateObj.transform.position.y, setGuidScript.rotateObj.transform.position.z);
				prev2DMouseCursor = Input.mousePosition;
			}
				

		}


		if (setGuidScript.IsMouseClickedOnGuid() && mouseBeingDragged == true) {  

			ballScript.SetDirection(setGuidScript.GetAim (Camera.main.ScreenToViewportPoint(Input.mousePosition)));

		}

    }

    void FixedUpdate()
    {
        if (!isThisPlayerTurn)
            return;
        if (mouseReleasedForVelocity)
        {
            Vector2 velocity = new Vector2();
            // Scales the drag to a 480 by 800 reference screen so the same flick gives the same
            // velocity at any resolution. For example, a 540 px drag on a 1080 px wide screen
            // counts as 540 * 480 / 1080 = 240.
            float fixer_x = 480.0f / Screen.width;
            float fixer_y = 800.0f / Screen.height;
            // Press point minus release point, so dragging toward larger screen y gives a negative
            // y component.
            velocity.y = (ballPosition2D_BeforeDragging.y - ballPosition2D_AfterDragging.y) * fixer_y;
            velocity.x = (ballPosition2D_BeforeDragging.x - ballPosition2D_AfterDragging.x) * fixer_x;
            {

                if (ballScript.CheckAndApplyVelocity(velocity))
                {
                    setGuidScript.rotateObj.SetActive(false);
                }
            }

            // Cleared whether or not the velocity was accepted, so a rejected flick is not
            // retried.
            mouseReleasedForVelocity = false;
        }
    }
}
