/*
 * Handles one player's mouse input for aiming and throwing, and does nothing unless
 * setIsThisPlayerTurn has marked it as that player's turn. Dragging sideways on the ball moves it
 * and keeps the aim guide lined up with it. Dragging on the guide sets the throw direction.
 * Releasing over the ball records the drag, and the next FixedUpdate turns that drag into a
 * velocity for the ball.
 */
using UnityEngine;

public class PlayerOperation_BaseScript : MonoBehaviour {
	bool isThisPlayerTurn=false;
	public BallScript ballScript;
	public SetGuid setGuidScript;
	
	//properties used in mouse operations
	bool mouseBeingDragged;
	Vector2 ballPosition2D_BeforeDragging,ballPosition2D_AfterDragging,guidPosition2D_BeforeDragging,prev2DMouseCursor;
	bool mouseReleasedForVelocity;
	float currentBallPos2D_y;

	public void setIsThisPlayerTurn(bool tag){
		isThisPlayerTurn = tag;
	}

	void Start () 
	{
		ballScript = (BallScript)FindObjectOfType(typeof(BallScript));
		setGuidScript = (SetGuid)FindObjectOfType(typeof(SetGuid));
		
		mouseBeingDragged=false;
		mouseReleasedForVelocity=false;
	}
	
	void Update () {
		if(!isThisPlayerTurn){
			return;
		}

		if(Input.GetMouseButtonDown(0)){				//Mouse Down
			if(ballScript.IsMouseClickedOnBall()){		
				ballPosition2D_BeforeDragging = Input.mousePosition;				
			}

			mouseBeingDragged=true;
			prev2DMouseCursor = Input.mousePosition;
		}

		if(Input.GetMouseButtonUp(0)){					//Mouse Up
			if(ballScript.IsMouseClickedOnBall()) {
				ballPosition2D_AfterDragging = Input.mousePosition;
				mouseReleasedForVelocity=true;
			}	
			if(setGuidScript.IsMouseClickedOnGuid()) {
				guidPosition2D_BeforeDragging = Input.mousePosition;
			}	
				
			mouseBeingDragged=false;
			ballScript.SetMouseClickedOnBall(false);
			setGuidScript.SetMouseClickedOnGuid(false);
		}

		if(ballScript.IsMouseClickedOnBall() && mouseBeingDragged){			//Mouse Drag  -- Position of BALL is being set with Horizontal movement				
			
			float dx = Input.mousePosition.x - prev2DMouseCursor.x;
			float dy = Input.mousePosition.y - prev2DMouseCursor.y;
			// Only near-horizontal moves count: less than 20 pixels vertical and at least 2
			// horizontal. The previous cursor position updates only when a move is applied, so
			// small moves add up until they pass the threshold.
			if((Mathf.Abs(dy)<20)  &&        (Mathf.Abs(dx) >= 2)){
				ballScript.MoveHorizontally(dx);
				setGuidScript.rotateObj.transform.position=new Vector3(ballScript.transform.position.x,setGuidScript.rotateObj.transform.position.y,setGuidScript.rotateObj.transform.position.z);
				prev2DMouseCursor = Input.mousePosition;
			}			
		}

		if(setGuidScript.IsMouseClickedOnGuid() && mouseBeingDragged){						//Mouse Drag on Guid Image is Placed
			ballScript.SetDirection(setGuidScript.GetAim(Camera.main.ScreenToViewportPoint(Input.mousePosition)));
		}

	}
	
	void FixedUpdate() 
	{
		if(!isThisPlayerTurn){
			return;
		}
		
		if(mouseReleasedForVelocity){
			
			Vector2 ballVelocityVector =new Vector2();			
			// Scales screen pixels to a 480 by 800 reference, so on a 960-pixel-wide screen a
			// 200-pixel sideways drag becomes 100.
			float newPixelRatioWidth = 480.0f/Screen.width;		//MAIN USE OF YELLOW REAL DEVICE RESOLUTION		--24 JAN
			float newPixelRatioHeight = 800.0f/Screen.height;
			// Before minus after: a drag ending higher on screen than it started gives a negative
			// y.
			ballVelocityVector.y = (ballPosition2D_BeforeDragging.y-ballPosition2D_AfterDragging.y)*newPixelRatioHeight;		//used in calculation of height -- (h - h0) for velocity
			ballVelocityVector.x = (ballPosition2D_BeforeDragging.x-ballPosition2D_AfterDragging.x)*newPixelRatioWidth;
			
			// The guide is hidden only when the ball script accepts the velocity; the release flag
			// is cleared either way.
			if(ballScript.CheckAndApplyVelocity(ballVelocityVector)){
				setGuidScript.rotateObj.SetActive(false);
			}
			
			mouseReleasedForVelocity=false;			
		}
	}

}
