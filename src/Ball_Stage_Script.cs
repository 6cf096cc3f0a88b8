/*
 * Controls the bowling ball on a stage. It detects clicks on the ball with a raycast, slides the
 * ball sideways before the throw, launches it at a fixed speed along an aim angle, and adds drift
 * for each curve during physics steps. Named trigger zones change its speed or size, or move it to
 * the other warp point. velocityApplied splits the time before the throw from the roll. firstFlag
 * makes finishedRolling on the game controller fire once per throw, whether the ball rolls back,
 * drops into a gutter or hits another trigger. ResetBall must run before the next throw to clear
 * this state.
 */
using UnityEngine;

public class Ball_Stage_Script : MonoBehaviour {

	Vector2 theDelta;
	bool mousedown;
	float theX;
	float theY;
	bool doneRoll;

	Vector3 tempVec;

	/// <summary>
	/// Drag thresholds, in the units of the delta passed to CheckAndApplyVelocity. The vertical
	/// drag must be longer than 73 to launch, and the horizontal drag must be longer than 20 to
	/// count as spin.
	/// </summary>
	const float y_min_dragg_needed_velocity = 73.0f;
	const float x_min_dragg_needed_angularvelocity = 20.0f;

	/// <summary>
	/// Launch speed. It is negative, so an aim angle of zero sends the ball toward -z, which is why
	/// a positive z velocity later means the ball is rolling back.
	/// </summary>
	const float velocity_unit = -50.0f;
	const float angular_velocity_unit = 0.1600f;


	// for mouse input...
	bool mouseClickedOnBall;

	/// <summary>
	/// Taken in Start and restored by ResetBall.
	/// </summary>
	Vector3 ballDefaultPosition;

	public bool IsMouseClickedOnBall()
	{
		return mouseClickedOnBall;
	}
	
	
	public void SetMouseClickedOnBall(bool result)
	{
		mouseClickedOnBall = result;
	}	
	
	StageGameControllerScript gameControlScript;

	/// <summary>
	/// False before the throw. It becomes true on a successful CheckAndApplyVelocity and stays true
	/// until ResetBall. It gates sideways moves, drift forces and repeat launches.
	/// </summary>
	bool velocityApplied;

	Rigidbody _rigidbody;
	
	void OnCollisionEnter (Collision collision)
	{
	}
	
	void Start () {
		
		gameControlScript = (StageGameControllerScript)FindObjectOfType(typeof(StageGameControllerScript));
        ballDefaultPosition = transform.position;
		_rigidbody = GetComponent<Rigidbody>();
		_rigidbody.velocity = Vector3.zero;
		_rigidbody.angularVelocity = Vector3.zero;
        
		mouseClickedOnBall = false;
		
		renderer = gameObject.GetComponent<MeshRenderer>();
		collider = gameObject.GetComponent<SphereCollider>();
		
		
		// The message window list is gathered once here. Update ignores clicks while any window in
		// it reports openFlag.
		windowList = UnityEngine.Object.FindObjectsOfType<MessageWindow>();
		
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
		
		// Only the frame of the button press counts, and only when the first thing the ray hits is
		// this ball's own collider. The flag stays true until SetMouseClickedOnBall or ResetBall
		// clears it.
		if( flag == false && Input.GetMouseButtonDown( 0 ) )
		{
			// check if however is clicked on the ball
			Ray ray;
			RaycastHit hit;
			ray = gameControlScript.mainCamera.ScreenPointToRay(Input.mousePosition);
			
			if (Physics.Raycast(ray, out hit)){
				// check if mouse clicked on the ball at all
				if( hit.collider == GetComponent<Collider>() ) {
					mouseClickedOnBall = true;
				}
			}
		}

	}
	void FixedUpdate()
	{
        
		if( velocityApplied == true)
		{
			// The sideways acceleration scales with the current speed, so drift fades as the ball
			// slows. For example, at speed 50, case 2 adds -0.032*50 = -1.6 along x. Some cases
			// apply only before or after a z position, and curve numbers not listed here get no
			// drift.
			switch(gameControlScript.curvenum) {
				case 2: // left ball in 4 dir slope  
					_rigidbody.AddForce(new Vector3(-0.032f* _rigidbody.velocity.magnitude, 0, 0), ForceMode.Acceleration);
					break;
				case 3: // next two are growing increase in leftward drift force from 3 to 5
				    if (transform.localPosition.z < 41.0f) 
					{
						_rigidbody.AddForce(new Vector3(-0.14f* _rigidbody.velocity.magnitude, 0, 0), ForceMode.Acceleration);
					}
					break;
				case 4:
				    if (transform.localPosition.z > 115.0f) 
					{
						_rigidbody.AddForce(new Vector3(-0.153f* _rigidbody.velocity.magnitude, 0, 0), ForceMode.Acceleration);
					}
					break;
				case 5:
				    if (transform.localPosition.z > 115.0f) 
					{
						_rigidbody.AddForce(new Vector3(-0.1755f* _rigidbody.velocity.magnitude, 0, 0), ForceMode.Acceleration);
					}
					break;
				case 6: // next four balls curve right
					_rigidbody.AddForce(new Vector3(0.032f* _rigidbody.velocity.magnitude, 0, 0), ForceMode.Acceleration);
					break;
				case 7:
				    if (transform.localPosition.z < 41.0f) 
					{
						_rigidbody.AddForce(new Vector3(0.14f* _rigidbody.velocity.magnitude, 0, 0), ForceMode.Acceleration);
					}
					break;
				case 8:
				    if (transform.localPosition.z > 117.0f) 
					{
						_rigidbody.AddForce(new Vector3(0.153f* _rigidbody.velocity.magnitude, 0, 0), ForceMode.Acceleration);
					}
					break;
				case 9:
				    if (transform.localPosition.z > 117.0f) 
					{
						_rigidbody.AddForce(new Vector3(0.1755f* _rigidbody.velocity.magnitude, 0, 0), ForceMode.Acceleration);
					}
					break;
			}
			

			// if the ball starts rolling back....
			if( _rigidbody.velocity.z > 0 && firstFlag == true )
			{
				firstFlag = false;
				gameControlScript.finishedRolling();
			}
		}
		
	}
	
	public bool CheckAndApplyVelocity( Vector2 delBallDragg )
	{
		bool isSuccess = false;
		// Returns false with no side effects when a throw has already been applied or when the
		// drag is too short.
		if( velocityApplied == false )
		{
			// apply velocity and angularvelocity if they are satisfying mins( y and x ).
			if( delBallDragg.y < 0 && Mathf.Abs( delBallDragg.y ) > y_min_dragg_needed_velocity )
			{
				// move to Z direction!!
				Vector3 vet = new Vector3();
				//公バランス条件調整！（どのレーンでも同じ方向で投げるとき同じくらいの角度にたる）
				if (gameControlScript.curvenum == 2) {
					 direction += -2.44f;
				}
				else if (gameControlScript.curvenum == 4 || gameControlScript.curvenum == 5) {
					 direction += -5.1f;
				}
				else if (gameControlScript.curvenum == 6)
				{
					  direction += 2.44f;
				}
				else if (gameControlScript.curvenum == 8 || gameControlScript.curvenum == 9)
				{
					  direction += 5.1f;
				}
				

				
				
			// For example, direction 0 gives x 0 and z -50. Direction 10 gives z = cos10°*-50 ≈
			// -49.2 and x = sin10°*-50 ≈ -8.7, so positive angles lean toward -x while the speed
			// stays 50.
			vet.z = Mathf.Cos( Mathf.Deg2Rad * direction ) * velocity_unit;
				vet.x = Mathf.Sin( Mathf.Deg2Rad * direction ) * velocity_unit;
				
			_rigidbody.velocity = vet;
				
				// apply angular velocity
				if( Mathf.Abs( delBallDragg.x ) > x_min_dragg_needed_angularvelocity )
				{
					_rigidbody.angularVelocity = new Vector3( 0, 0, -delBallDragg.x * angular_velocity_unit * 3 );
				}
			
				_rigidbody.angularVelocity = new Vector3( 0, 280, 0);
				gameControlScript.BallThrow();
				
				velocityApplied = true;
				isSuccess = true;
				
				MainManager.instance.PlaySound(MainManager.SoundType.BallThrow);
				MainManager.instance.PlaySound(MainManager.SoundType.Bowling_ball);

						}
		}
		
		return isSuccess;
	}
	float direction;
	
	public void SetDirection(float direction) {
		this.direction = direction;
	}
	
	
	//此処でボールを横移動！
	public void MoveHorizontally(float del_x)
	{
		// Sideways positioning works only before the throw.
		if( velocityApplied == true )
			return;
		
		Vector3 newPos = transform.position;
		
		// The ball moves 4.5 units per second, scaled by frame time. A positive delta moves it
		// toward -x, a negative one toward +x, and zero leaves it in place.
		float movespeed = 4.5f * Time.deltaTime;
	
		if( del_x > 0  )//Move right
		{
			newPos = transform.position + ( Vector3.right * -movespeed );
		}
		else if( del_x < 0 ) //Move left
		{
			newPos = transform.position + ( Vector3.right * movespeed );
		}

		
		// A step that would leave the band from -3.4 to 3.4 is dropped whole, so the ball stops
		// short of the edge instead of clamping onto it.
		if( newPos.x > 3.4 || newPos.x < -3.4  )
		{
			return;	
		}

			
		transform.position = newPos;
	}

//오브젝트가 콜라이더에 걸쳤을때  ( _others_の名前を変えるとき_)
	int velocityCount;
	int ballSize;
	/// <summary>
	/// The trigger's name picks the effect, and the names are checked in order. Any trigger not
	/// matched below ends the roll through the final else.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if( other.name == "SpeedUp" )
		{
			// velocityCount is clamped to -2..2. A third SpeedUp in a row pushes it to 3, clamps
			// it back to 2 and returns before the sound and the -500 z acceleration, so at most
			// two net boosts apply per throw.
			++velocityCount;
			
			if( velocityCount > 2 )
			{
				velocityCount = 2;
				return;
			}
			//Velocity Up
			MainManager.instance.PlaySound(MainManager.SoundType.SpeedUP);
			_rigidbody.AddForce(new Vector3(0, 0 ,-500), ForceMode.Acceleration);
		}
		else if( other.name == "SpeedDown" )
		{
			--velocityCount;
			
			if( velocityCount < -2 )
			{
				velocityCount = -2;
				return;
			}	
			//Velocity Down
			MainManager.instance.PlaySound(MainManager.SoundType.SpeedDown);
			_rigidbody.AddForce(new Vector3(0, 0 , 500), ForceMode.Acceleration);
		}
		else if( other.name == "SizeUp" )
		{
			// Unlike a speed pickup, a size pickup past the limit still plays its sound and
			// reapplies the same scale.
			++ballSize;
			
			if( ballSize > 1 )
			{
				ballSize = 1;
			}
			//Size Up
			MainManager.instance.PlaySound(MainManager.SoundType.Big);
			
			SizeChange();
		}
		else if( other.name == "SizeDown" )
		{
			--ballSize;
			
			if( ballSize < -1 )
			{
				ballSize = -1;
			}
			//Size Down
			MainManager.instance.PlaySound(MainManager.SoundType.Minimum);
			
			SizeChange();
		}
		
		//ワーフプ
		else if( other.name == "Warp1" && warpFlag == false )
		{
			// Both warp branches save the velocity, stop the ball and hide it with its collider
			// off, then iTween slides it to the opposite warp over one second and MoveEnd restores
			// it. warpFlag blocks any further warp until ResetBall.
			velocity = _rigidbody.velocity;
			_rigidbody.velocity = Vector3.zero;
			renderer.enabled = false;
			collider.enabled = false;
			warpFlag = true;
			MainManager.instance.PlaySound(MainManager.SoundType.Warp);
			iTween.MoveTo( gameObject, iTween.Hash(
												"x", gameControlScript.warp2.transform.position.x, 
												"y", gameControlScript.warp2.transform.position.y,
												"z", gameControlScript.warp2.transform.position.z,
												"islocal", true,
												"easetype", iTween.EaseType.linear,
												"time", 1,
												"oncomplete", "MoveEnd",
												"oncompletetarget", gameObject
			));
		}
		else if( other.name == "Warp2" && warpFlag == false )
		{
			velocity = _rigidbody.velocity;
			_rigidbody.velocity = Vector3.zero;
			renderer.enabled = false;
			collider.enabled = false;
			warpFlag = true;
			MainManager.instance.PlaySound(MainManager.SoundType.Warp);
			iTween.MoveTo( gameObject, iTween.Hash(
												"x", gameControlScript.warp1.transform.position.x, 
												"y", gameControlScript.warp1.transform.position.y,
												"z", gameControlScript.warp1.transform.position.z,
												"islocal", true,
												"easetype", iTween.EaseType.linear,
												"time", 1,
												"oncomplete", "MoveEnd",
												"oncompletetarget", gameObject
			));
		}
		
		
		else if( other.name.IndexOf("Lane_") >= 0 ) 
		{
			// Touching a lane piece turns off the shared floor collider, and ResetBall turns it
			// back on.
			gameControlScript.florCollider.enabled = false;
		}
		
		
		else if( other.name.IndexOf("GuterTrigger") >= 0 ) 
		{
			if( firstFlag == true ) {
				firstFlag = false;
				MainManager.instance.PlaySound(MainManager.SoundType.Bowling_gutter);
				gameControlScript.finishedRolling();
			}
		}
		else
		{
			if( firstFlag == true ) {
				firstFlag = false;
				gameControlScript.finishedRolling();
			}
		}
		
	}
	
	bool warpFlag;
	bool firstFlag = true;
	bool addforce;
	Vector3 velocity;
	UnityEngine.MeshRenderer renderer;
	SphereCollider collider;
	
	/// <summary>
	/// iTween calls this when the move completes. Both warp objects are switched off so they cannot
	/// fire again, then the ball reappears with the velocity it had when it entered.
	/// </summary>
	void MoveEnd()
	{
		gameControlScript.warp1.SetActive(false);
		gameControlScript.warp2.SetActive(false);
		renderer.enabled = true;
		
		collider.enabled = true;
		_rigidbody.velocity = velocity;
	}
	
	public MessageWindow[] windowList;
	
	// pre-defined functions:
	void SizeChange()
	{
		// ballSize values -1, 0 and 1 map to scales 80, 120 and 180. The clamps in OnTriggerEnter
		// keep it in that range, and any other value would leave the scale unchanged.
		switch(ballSize)
		{
			case -1:
				transform.localScale = new Vector3(80,80,80);
				break;
			case 0:
				transform.localScale = new Vector3(120,120,120);
				break;
			case 1:
				transform.localScale = new Vector3(180,180,180);
				break;
		}
	}
	
	
	// pre-defined functions:
	public void ResetBall()
	{
		// Returns all state for the throw to its start: position, motion, the click and warp
		// flags, firstFlag, the pickup counters and the aim. ballSize is zeroed before SizeChange,
		// so the ball goes back to scale 120.
		velocityApplied = false;
        
        
		
		transform.position = ballDefaultPosition;
		_rigidbody.velocity = Vector3.zero;
		_rigidbody.angularVelocity = Vector3.zero;
		
		mouseClickedOnBall = false;
		
		warpFlag = false;
		
		firstFlag = true;
		
		//ここでは同じオブジェクトで変わった部分リセットする 
		ballSize = 0;
        velocityCount = 0;
		gameControlScript.florCollider.enabled = true;
		
		SizeChange();
		direction = 0;
	}
}
