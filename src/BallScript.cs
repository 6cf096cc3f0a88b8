using UnityEngine;

/// <summary>
/// The 10-frame game's ball: press detection, sideways move, aim and throw, bound to
/// GameControllerScript. Ball_Stage_Script is the same ball for the stage mode, with its gimmicks
/// and curves.
/// </summary>
public class BallScript : MonoBehaviour {

	const float y_min_dragg_needed_velocity = 73.0f;
	const float x_min_dragg_needed_angularvelocity = 20.0f;

	const float velocity_unit = -50.0f;
	const float angular_velocity_unit = 0.1600f;

	bool mouseClickedOnBall;
	bool velocityApplied;
	bool firstFlag = true;
	float direction;

	Vector3 ballDefaultPosition;
	Rigidbody _rigidbody;
	GameControllerScript gameControlScript;

	public MessageWindow[] windowList;

	public bool IsMouseClickedOnBall()
	{
		return mouseClickedOnBall;
	}

	public void SetMouseClickedOnBall(bool result)
	{
		mouseClickedOnBall = result;
	}

	public void SetDirection(float direction)
	{
		this.direction = direction;
	}

	void Start () {
		gameControlScript = (GameControllerScript)FindObjectOfType(typeof(GameControllerScript));
		ballDefaultPosition = transform.position;
		_rigidbody = GetComponent<Rigidbody>();
		windowList = UnityEngine.Object.FindObjectsOfType<MessageWindow>();
	}

	void Update () {
		// While any message window is open, presses are ignored.
		for (int i = 0; i < windowList.Length; i++) {
			if (windowList[i].openFlag) {
				return;
			}
		}
		if (Input.GetMouseButtonDown(0)) {
			RaycastHit hit;
			if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit) && hit.collider == GetComponent<Collider>()) {
				mouseClickedOnBall = true;
			}
		}
	}

	void FixedUpdate () {
		// the ball rolls back from the pit: the roll is over.
		if (velocityApplied && firstFlag && _rigidbody.velocity.z > 0) {
			firstFlag = false;
			gameControlScript.finishedRolling();
		}
	}

	/// <summary>
	/// A drag of more than 73 px toward the pins throws the ball at speed 50 along the aim; more than
	/// 20 px sideways also spins it.
	/// </summary>
	public bool CheckAndApplyVelocity(Vector2 delBallDragg)
	{
		if (velocityApplied || delBallDragg.y >= 0 || Mathf.Abs(delBallDragg.y) <= y_min_dragg_needed_velocity) {
			return false;
		}
		Vector3 vet = new Vector3();
		vet.z = Mathf.Cos(Mathf.Deg2Rad * direction) * velocity_unit;
		vet.x = Mathf.Sin(Mathf.Deg2Rad * direction) * velocity_unit;
		_rigidbody.velocity = vet;
		if (Mathf.Abs(delBallDragg.x) > x_min_dragg_needed_angularvelocity) {
			_rigidbody.angularVelocity = new Vector3(0, 0, -delBallDragg.x * angular_velocity_unit * 3);
		}
		velocityApplied = true;
		return true;
	}

	/// <summary>
	/// The camera looks down the lane toward -z, so a drag to the right moves the ball toward -x.
	/// </summary>
	public void MoveHorizontally(float del_x)
	{
		if (velocityApplied || del_x == 0) {
			return;
		}
		float movespeed = 4.5f * Time.deltaTime;
		Vector3 newPos = transform.position + Vector3.right * (del_x > 0 ? -movespeed : movespeed);
		if (newPos.x > 3.4 || newPos.x < -3.4) {
			return;
		}
		transform.position = newPos;
	}

	// the gutter or the pit behind the pins
	void OnTriggerEnter(Collider other)
	{
		if (firstFlag) {
			firstFlag = false;
			gameControlScript.finishedRolling();
		}
	}

	public void ResetBall()
	{
		velocityApplied = false;
		firstFlag = true;
		mouseClickedOnBall = false;
		transform.position = ballDefaultPosition;
		_rigidbody.velocity = Vector3.zero;
		_rigidbody.angularVelocity = Vector3.zero;
		direction = 0;
	}
}
