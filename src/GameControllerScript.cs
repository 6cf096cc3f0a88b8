/*
 * Sets up a bowling lane scene and runs each throw for one or two players. Start spawns the ball,
 * the ten pins and two player-operation objects, then retextures the lane when a non-default lane
 * is chosen. When the ball stops, finishedRolling schedules pin scanning, the pin-setter animation
 * and scoring at staggered delays, so the pins can settle before they are counted. ScanPins stores
 * the fallen-pin count, which feeds the current player's status display and later that player's
 * score manager. doBallThrow then restands the pins and resets the ball, and in two-player games
 * it hands the turn over after a delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class GameControllerScript : MonoBehaviour 
{
	public GameObject ballPrefab;
	public GameObject pinPrefab;
	public GameObject playerOperationPrefab;
	GameObject tempPlayerPrefabRef;
	/// <summary>
	/// Two instances of the same prefab, one per player; the first is numbered 1 and the second 2,
	/// and currentPlayer picks which one gets each throw's result.
	/// </summary>
	PlayerOperation_ScoreManagerScript scoreManagerRef,scoreManagerRef2;
	PlayerOperation_BaseScript baseScriptRef,baseScriptRef2;
	public CameraControllerScript theCamera;
	public GameObject pinSetter;
	public SetGuid guid;

	GameObject aBall;
	GameObject ballStartPoint;   
	PinSetterScript pinSetterScript;
	ArrayList pinPoints;
	/// <summary>
	/// pinObjects holds one PinModel per pin and pinScripts the matching PinScript; index i is pin
	/// i+1 in both lists, and every loop over them assumes exactly ten entries.
	/// </summary>
	ArrayList pinObjects;
	ArrayList pinScripts;
	/// <summary>
	/// Written by ScanPins and read by DoScoring a second later, so the two scheduled calls must
	/// keep that order.
	/// </summary>
	int totalPinFalledInThrow;
	/// <summary>
	/// Stops the final score from being written twice when doGameEnd is called more than once; it
	/// is cleared on re-initialization.
	/// </summary>
	bool gameScoreWrittenToDB;
	
	int totalPlayerInGame;
	string player1Name,player2Name; 
	int userBallSelectionIndex,soundStatus;
	int currentPlayer;
	int adsShowPercentage;
	string chosenLaneIdFull,chosenLaneId;
	
	/// <summary>
	/// Tracks one player's frame and bowl number and picks which result animation to play after
	/// each throw.
	/// </summary>
	class BallThrowStatusDisplay
	{
		int presentFrameNo=1;
		int presentBowlNo=1;
		/// <summary>
		/// Counts strikes in a row on first bowls; any non-strike first bowl and every second bowl
		/// reset it to zero.
		/// </summary>
		int consecutiveStrikeCount;
		int firstBowlPinCount;
		Texture2D texBoardDefault;
		AnimStrikeScript strikeScript;
		AnimDoubleScript doubleScript;
		AnimTurkeyScript turkeyScript;
		AnimSpareScript spareScript;
		AnimGutterScript gutterScript;
		GameObject backWallBox = GameObject.Find("back_wall_main");
		/// <summary>
		/// Looks up each animation object by name in the scene and switches it off; GameObject.Find
		/// returns null for a missing name, so the following GetComponent call would throw.
		/// </summary>
		public BallThrowStatusDisplay(){
			strikeScript = GameObject.Find("GuiTexture_Strike").GetComponent<AnimStrikeScript>();
			strikeScript.setDoAnimation(false);
			doubleScript = GameObject.Find("GuiTexture_Double").GetComponent<AnimDoubleScript>();
			doubleScript.setDoAnimation(false);
			turkeyScript = GameObject.Find("GuiTexture_Turkey").GetComponent<AnimTurkeyScript>();
			turkeyScript.setDoAnimation(false);
			spareScript = GameObject.Find("GuiTexture_Spare").GetComponent<AnimSpareScript>();
			spareScript.setDoAnimation(false);
			gutterScript = GameObject.Find("GuiTexture_Gutter").GetComponent<AnimGutterScript>();
			gutterScript.setDoAnimation(false);
		}

		public void resetObject(){
			consecutiveStrikeCount=0;
			presentFrameNo=1; 
			presentBowlNo=1;
			firstBowlPinCount=0;

			strikeScript.setDoAnimation(false);
			doubleScript.setDoAnimation(false);
			turkeyScript.setDoAnimation(false);
			spareScript.setDoAnimation(false);
			gutterScript.setDoAnimation(false);
		}


		private void cancelAllAnimation(){
			strikeScript.setDoAnimation(false);
			doubleScript.setDoAnimation(false);
			turkeyScript.setDoAnimation(false);
			spareScript.setDoAnimation(false);
			gutterScript.setDoAnimation(false);
		}
		/// <summary>
		/// Trace: a first bowl of 10 gives Strike and moves to the next frame; a second 10 gives
		/// Double_strike; a third gives Turkey. A first bowl of 7 followed by 3 gives Spare, and 7
		/// followed by 0 gives Gutter.
		/// </summary>
		public void ShowStatusMsgBoard(int totalPinFalled)
		{
			ThrowStatus nextThrowStatus = ThrowStatus.Default;

			if(presentBowlNo == 1){
				if(totalPinFalled == 0){
					nextThrowStatus = ThrowStatus.Gutter;
					consecutiveStrikeCount=0;
				}
				else if(totalPinFalled == 10){
					consecutiveStrikeCount++;
					if(consecutiveStrikeCount >= 3){
						nextThrowStatus = ThrowStatus.Turkey;
					}
					else if(consecutiveStrikeCount == 2){
						nextThrowStatus = ThrowStatus.Double_strike;
					}
					else{
						nextThrowStatus = ThrowStatus.Strike;
					}
				}
				else{
					nextThrowStatus = ThrowStatus.Default;
					consecutiveStrikeCount=0;
				}
				// Remembered so that the second bowl can test for a spare (first plus second
				// equals 10).
				firstBowlPinCount = totalPinFalled;
			}
			else if(presentBowlNo == 2){
				// A second bowl always breaks the strike streak, even when it completes a spare.
				consecutiveStrikeCount=0;
				if(totalPinFalled == 0){
					nextThrowStatus = ThrowStatus.Gutter;
				}
				else if(firstBowlPinCount+totalPinFalled == 10){
					nextThrowStatus = ThrowStatus.Spare;
				}
				else{
					nextThrowStatus = ThrowStatus.Default;
				}
			}

			switch(nextThrowStatus){
				case ThrowStatus.Strike:
					strikeScript.setDoAnimation(true);
					break;
				case ThrowStatus.Spare:
					spareScript.setDoAnimation(true);
					break;
				case ThrowStatus.Double_strike:
					doubleScript.setDoAnimation(true);
					break;
				case ThrowStatus.Turkey:
					turkeyScript.setDoAnimation(true);
					break;
				case ThrowStatus.Gutter:
					gutterScript.setDoAnimation(true);
					break;
				default:
					break;
			}


			// The frame advances after a strike in frames 1 to 9 or after any second bowl before
			// frame 10. In frame 10 the bowl number keeps rising to 3; bowl 3 matches neither
			// branch above, so it shows no animation.
			if( (presentBowlNo == 1 && totalPinFalled == 10 && presentFrameNo <10)  || (presentBowlNo==2 && presentFrameNo <10)){
				presentFrameNo++;
				presentBowlNo=1;
				firstBowlPinCount = 0;
			}
			else{
				presentBowlNo++;
			}

		}
	
	}

	/// <summary>
	/// One display per player, so strike streaks and frame positions are tracked separately.
	/// </summary>
	BallThrowStatusDisplay player1_statusDisplay;
	BallThrowStatusDisplay player2_statusDisplay;

	//************************************VARIABLES USED TO DISPLAY THE LANE -- Feb 21 2015

	Texture2D texCustomizedLaneLeftWall;
	Texture2D texCustomizedLaneRightWall;
	Texture2D texCustomizedLaneCornerCommon;
	Texture2D texCustomizedLaneCornerLeft;
	Texture2D texCustomizedLaneCornerRight;
	Texture2D texCustomizedLaneBackPlainParent;
	Texture2D texCustomizedLaneRoof;
	Texture2D texCustomizedLaneRoof2;
	Texture2D texCustomizedLaneTable;
	Texture2D texCustomizedLaneTableFloorCommon;
	Texture2D texCustomizedLaneTableFloorLeft;
	Texture2D texCustomizedLaneTableFloorRight;
	Texture2D texBackBoardType2;
	Texture2D texBackBoardType3;

	public GameObject adObjInstance;
	private GameObject gobj;
	private Texture2D tex;

	void Start () {
		totalPlayerInGame=1;
		player1Name="Bowler1";
		player2Name="Bowler2";
		userBallSelectionIndex=Constants.BALL_INDEX_DEFAULT;
		soundStatus=1;
		chosenLaneIdFull=Constants.LANE_ID_DEFAULT;

		// Keeps everything after the first 32 characters of the full lane id; a string shorter
		// than 32 characters throws ArgumentOutOfRangeException.
		chosenLaneId = chosenLaneIdFull.Substring(32);
		
		
		// Must run first: the ball texture needs aBall, and muteAllAudioSource needs pinScripts.
		initializeGameObjects();		
				
		// The resource name is built from the index, so index 3 loads "ball_texture3"; a missing
		// resource makes the cast produce null.
		string name_of_ball = "ball_texture"+userBallSelectionIndex;

		Texture2D resource = Resources.Load(name_of_ball) as Texture2D;
		aBall.GetComponent<Renderer>().material.mainTexture = resource;


		// Pins start silent and are unmuted only when the ball finishes rolling.
		muteAllAudioSource();
		player1_statusDisplay = new BallThrowStatusDisplay();
		player2_statusDisplay = new BallThrowStatusDisplay();

		// "lane_100" keeps the scene as built; any other id swaps in the custom walls and loads
		// that lane's textures.
		if(chosenLaneId!="lane_100"){
			organizeLaneEnvironment();
		}
	}

	/// <summary>
	/// Moves the default side pieces and roof up by 50 units and the back plane up by 60, then
	/// moves the custom walls and small roof down by 30. Texturing runs last, on the objects
	/// already moved.
	/// </summary>
	private void organizeLaneEnvironment(){
		gobj = GameObject.Find("left_default_1");
		gobj.transform.position=new Vector3(gobj.transform.position.x,gobj.transform.position.y+50,gobj.transform.position.z);
		gobj = GameObject.Find("left_default_2");
		gobj.transform.position=new Vector3(gobj.transform.position.x,gobj.transform.position.y+50,gobj.transform.position.z);
		gobj = GameObject.Find("right_default_1");
		gobj.transform.position=new Vector3(gobj.transform.position.x,gobj.transform.position.y+50,gobj.transform.position.z);
		gobj = GameObject.Find("right_default_2");
		gobj.transform.position=new Vector3(gobj.transform.position.x,gobj.transform.position.y+50,gobj.transform.position.z);
		
		gobj = GameObject.Find("BackPlaneParent");
		gobj.transform.position=new Vector3(gobj.transform.position.x,gobj.transform.position.y+60,gobj.transform.position.z);
		
		gobj = GameObject.Find("roof");
		gobj.transform.position=new Vector3(gobj.transform.position.x,gobj.transform.position.y+50,gobj.transform.position.z);
		
		gobj = GameObject.Find("left_wall");
		gobj.transform.position=new Vector3(gobj.transform.position.x,gobj.transform.position.y-30,gobj.transform.position.z);
		
		
		gobj = GameObject.Find("right_wall");
		gobj.transform.position=new Vector3(gobj.transform.position.x,gobj.transform.position.y-30,gobj.transform.position.z);
		
		gobj = GameObject.Find("back_wall_small");
		gobj.transform.position=new Vector3(gobj.transform.position.x,gobj.transform.position.y-30,gobj.transform.position.z);
		
		gobj = GameObject.Find("roof_small");
		gobj.transform.position=new Vector3(gobj.transform.position.x,gobj.transform.position.y-30,gobj.transform.position.z);
		
		
		drawTexturesBasedOnlane();
	}

	/// <summary>
	/// Texture paths use a folder named after the lane id, so "lane_102" loads
	/// "lane_102/left_wall_lane_102" for the left wall.
	/// </summary>
	private void drawTexturesBasedOnlane(){

		//LEFT WALL
		gobj = GameObject.Find("left_wall");
		tex = Resources.Load(chosenLaneId+"/left_wall_"+chosenLaneId) as Texture2D;
		gobj.GetComponent<Renderer>().material.mainTexture = tex;
		
		//RIGHT WALL
		gobj = GameObject.Find("right_wall");
		tex = Resources.Load(chosenLaneId+"/right_wall_"+chosenLaneId) as Texture2D;
		gobj.GetComponent<Renderer>().material.mainTexture = tex;
		
		//BACK WALL
		gobj = GameObject.Find("back_wall_small");
		tex = Resources.Load(chosenLaneId+"/back_"+chosenLaneId) as Texture2D;
		gobj.GetComponent<Renderer>().material.mainTexture = tex;
		
		//BACK ROOF
		gobj = GameObject.Find("roof_small");
		tex = Resources.Load(chosenLaneId+"/roof_"+chosenLaneId) as Texture2D;
		gobj.GetComponent<Renderer>().material.mainTexture = tex;
		
			
		//TABLE FLOOR COMMON
		gobj = GameObject.Find("table_floor");
		tex = Resources.Load(chosenLaneId+"/table_floor_"+chosenLaneId) as Texture2D;
		gobj.GetComponent<Renderer>().material.mainTexture = tex;
		if(chosenLaneId=="lane_102"){
			// For this lane only, the floor textures tile more times along one axis: 5 here and 10
			// on the side floors.
			gobj.GetComponent<Renderer>().material.mainTextureScale=new Vector2(1,5);
		}
		
		//TABLE FLOOR LEFT
		gobj = GameObject.Find("table_floor_left");
		tex = Resources.Load(chosenLaneId+"/left_floor_"+chosenLaneId) as Texture2D;
		gobj.GetComponent<Renderer>().material.mainTexture = tex;
		if(chosenLaneId=="lane_102"){
			gobj.GetComponent<Renderer>().material.mainTextureScale=new Vector2(1,10);
		}
		
		//TABLE FLOOR RIGHT
		gobj = GameObject.Find("table_floor_right");
		tex = Resources.Load(chosenLaneId+"/right_floor_"+chosenLaneId) as Texture2D;
		gobj.GetComponent<Renderer>().material.mainTexture = tex;
		if(chosenLaneId=="lane_102"){
			gobj.GetComponent<Renderer>().material.mainTextureScale=new Vector2(1,10);
		}
		
		
		//TABLE BORDER -- 04 JUNE 2015 NEWLY ADDED TO SHOW 2PLAYER BG...
		if(chosenLaneId=="lane_104"){
			tex = Resources.Load("player2_name_bg") as Texture2D;
			gobj = GameObject.Find("Horizontal_Line");
			gobj.GetComponent<Renderer>().material.mainTexture = tex;
			gobj = GameObject.Find("Horizontal_Line_LeftArrow1");
			gobj.GetComponent<Renderer>().material.mainTexture = tex;
			gobj = GameObject.Find("Horizontal_Line_LeftArrow2");
			gobj.GetComponent<Renderer>().material.mainTexture = tex;
			gobj = GameObject.Find("Horizontal_Line_RightArrow1");
			gobj.GetComponent<Renderer>().material.mainTexture = tex;
			gobj = GameObject.Find("Horizontal_Line_RightArrow2");
			gobj.GetComponent<Renderer>().material.mainTexture = tex;

		}

	}


	void Update () {
	}

	void OnGUI () {
		
	}
	
	//-------------------------------------INITIALIZE AND RE-INITIALIZE UTILITY METHODS -- START
	void initializeGameObjects()
	{
		ballStartPoint = GameObject.Find("BALL_START_POSITION");
		aBall= Instantiate(ballPrefab, ballStartPoint.transform.position, ballStartPoint.transform.rotation);
		aBall.name="strike_ball";
		
		// Both player objects are created even in a one-player game; the player count passed to
		// each lets them know how many are playing.
		tempPlayerPrefabRef=Instantiate(playerOperationPrefab, this.transform.position, Quaternion.identity);
		baseScriptRef = tempPlayerPrefabRef.GetComponent<PlayerOperation_BaseScript>();
		scoreManagerRef = tempPlayerPrefabRef.GetComponent<PlayerOperation_ScoreManagerScript>();
		scoreManagerRef.Init();
		scoreManagerRef.SetGameController(this);
		scoreManagerRef.setPlayerNameNumberCount(player1Name,1,totalPlayerInGame);
		

		tempPlayerPrefabRef=Instantiate(playerOperationPrefab, this.transform.position, Quaternion.identity);
		baseScriptRef2 = tempPlayerPrefabRef.GetComponent<PlayerOperation_BaseScript>();
		scoreManagerRef2 = tempPlayerPrefabRef.GetComponent<PlayerOperation_ScoreManagerScript>();
		scoreManagerRef2.Init();
		scoreManagerRef2.SetGameController(this);
		scoreManagerRef2.setPlayerNameNumberCount(player2Name,2,totalPlayerInGame);

		// The camera follows the single shared ball for both players.
		theCamera.SetTarget(aBall.transform);

		pinSetterScript = pinSetter.GetComponent<PinSetterScript>() ;
		pinSetterScript.setDoAnimation(false);

		
		pinObjects = new ArrayList();
		pinScripts = new ArrayList();
		GameObject pinPosition,pinGameObject;

		// Pins are placed at scene markers named "Pin1_Position" to "Pin10_Position". Each spawned
		// position and rotation is stored as the pin's home, which restanding and ScanPins measure
		// against.
		for(int i=0;i<10;i++)
		{
			pinPosition = GameObject.Find("Pin"+(i+1)+"_Position");
			pinGameObject = Instantiate(pinPrefab, pinPosition.transform.position, pinPosition.transform.rotation);
			pinGameObject.name="pin_"+(i+1);			
			PinModel tempObj = new PinModel();
			tempObj.setPinGO(pinGameObject);
			tempObj.setPinRB(pinGameObject.GetComponent<Rigidbody>());
			tempObj.setPinTR(pinGameObject.transform);
			tempObj.setHomePosition(pinGameObject.transform.position);
			tempObj.setHomeRotation(pinGameObject.transform.rotation);
			tempObj.setIsEnabled(true);
			pinObjects.Add(tempObj);
			pinScripts.Add(pinGameObject.GetComponent<PinScript>());
			
		}
		totalPinFalledInThrow=0;
		gameScoreWrittenToDB=false;

		// Player 1 starts; the turn flags on both scripts of each player decide whose input and
		// scoring are active.
		currentPlayer=1;

		baseScriptRef.setIsThisPlayerTurn(true);
		baseScriptRef2.setIsThisPlayerTurn(false);

		scoreManagerRef.setIsThisPlayerTurn(true);
		scoreManagerRef2.setIsThisPlayerTurn(false);
	}
	
	/// <summary>
	/// Resets scores, turn and display state for a new game without spawning anything again;
	/// doGameEnd follows it with doBallThrow(true) to restand the full rack.
	/// </summary>
	void reInitializeGameObjects()
	{
		scoreManagerRef.reInitialize();
		scoreManagerRef2.reInitialize();

		totalPinFalledInThrow=0;
		gameScoreWrittenToDB=false;

		currentPlayer=1;

		baseScriptRef.setIsThisPlayerTurn(true);
		baseScriptRef2.setIsThisPlayerTurn(false);

		scoreManagerRef.setIsThisPlayerTurn(true);
		scoreManagerRef2.setIsThisPlayerTurn(false);

		player1_statusDisplay.resetObject();
		player2_statusDisplay.resetObject();

	}
	//-------------------------------------INITIALIZE AND RE-INITIALIZE UTILITY METHODS -- END
	
	public void AnimatePinSetter()
	{		
		pinSetterScript.setDoAnimation(true);
	}

	/// <summary>
	/// CancelInvoke before each Invoke keeps a repeated call from scheduling a second scan or
	/// score. The delays give the order scan (1.6 s), pin-setter animation (1.75 s), then scoring
	/// (2.6 s).
	/// </summary>
	public void finishedRolling(){
		unMuteAllAudioSource();
		
		CancelInvoke("ScanPins");
		Invoke("ScanPins",1.6f);
			
		CancelInvoke("AnimatePinSetter");
		Invoke("AnimatePinSetter",1.75f);
		
		CancelInvoke("DoScoring");
		Invoke("DoScoring",2.6f);
	}

	/// <summary>
	/// Pass true to set up a full rack of ten pins, or false to keep only the pins still standing.
	/// </summary>
	public void doBallThrow(bool isRestandAll)
	{
		scoreManagerRef.UpdateScoreTally();
		scoreManagerRef2.UpdateScoreTally();
		
		if(isRestandAll) 				
		{
			restandAllPins();
		}
		else							
		{
			restandRemainingPins();
		}

		// Calls any ResetBall method on the ball's components.
		aBall.SendMessage("ResetBall");
		guid.ResetGuid();

		if(totalPlayerInGame==2){
			CancelInvoke("CheckPlayerTurn");
			// Delayed so that the score manager has updated currentFrameFinished before the turn
			// is checked.
			Invoke("CheckPlayerTurn",2.0f);
		}
	}

	/// <summary>
	/// The turn passes only when the current player's frame is finished. The other player's
	/// finished flag is cleared at that moment, so their new frame does not hand the turn straight
	/// back.
	/// </summary>
	public void CheckPlayerTurn(){
		
		if ( currentPlayer==1){
			
			if(scoreManagerRef.currentFrameFinished){
				baseScriptRef.setIsThisPlayerTurn(false);
				baseScriptRef2.setIsThisPlayerTurn(true);

				scoreManagerRef.setIsThisPlayerTurn(false);
				scoreManagerRef2.setIsThisPlayerTurn(true);
				scoreManagerRef2.currentFrameFinished=false;
				currentPlayer=2;
				
			}
		}else{
			if(scoreManagerRef2.currentFrameFinished){
				baseScriptRef2.setIsThisPlayerTurn(false);
				baseScriptRef.setIsThisPlayerTurn(true);
				scoreManagerRef2.setIsThisPlayerTurn(false);
				scoreManagerRef.setIsThisPlayerTurn(true);
				scoreManagerRef.currentFrameFinished=false;
				currentPlayer=1;
			}		
		}

	}

	/// <summary>
	/// Choice 0 quits and 1 starts a new game; any other value only tallies and records the score.
	/// </summary>
	public void doGameEnd(int choice){
		
		scoreManagerRef.UpdateScoreTally();
		scoreManagerRef2.UpdateScoreTally();
		
		if(!gameScoreWrittenToDB){
			writeGameScoreToDB();
			gameScoreWrittenToDB=true;
		}
		
		if(choice==0){
			Application.Quit();
			
		}else if(choice==1){
			reInitializeGameObjects();
			doBallThrow(true);
		}
	}

	private void writeGameScoreToDB()
	{
		int player1Score = scoreManagerRef.getGameFinalScore();
		
		if(totalPlayerInGame==2){
			int player2Score=scoreManagerRef2.getGameFinalScore();
		}
	}

	private void muteAllAudioSource()
	{		 
		PinScript pinScriptTemp;
		for(int i=0;i<10;i++){
			pinScriptTemp=(PinScript)pinScripts[i];
			pinScriptTemp.GetComponent<AudioSource>().mute=true;
		}
	}

	private void unMuteAllAudioSource()
	{
		// With sound turned off, pins are kept muted instead of unmuted.
		if(soundStatus==0) 	{muteAllAudioSource();	return;}

		PinScript pinScriptTemp;
		for(int i=0;i<10;i++){
			pinScriptTemp=(PinScript)pinScripts[i];
			pinScriptTemp.GetComponent<AudioSource>().mute=false;
		}

	}

	/// <summary>
	/// Clears all motion, puts every pin back at its home position and rotation, and marks it
	/// enabled and active, giving a full rack.
	/// </summary>
	private void restandAllPins(){
		muteAllAudioSource();
		PinModel pinModelObj;
		for(int i=0;i<10;i++){
			pinModelObj = (PinModel)pinObjects[i];
			pinModelObj.getPinRB().isKinematic=false;
			
			pinModelObj.getPinRB().velocity = Vector3.zero;
			pinModelObj.getPinRB().angularVelocity = Vector3.zero;			
			pinModelObj.getPinTR().rotation = Quaternion.identity;
			
			pinModelObj.getPinTR().position= pinModelObj.getHomePosition();		
			pinModelObj.getPinTR().rotation = pinModelObj.getHomeRotation();
			
			pinModelObj.setIsEnabled(true);
			pinModelObj.getPinGO().active=true;
		}
	}

	/// <summary>
	/// Pins still enabled go back to their home position. Knocked-down pins are made kinematic and
	/// deactivated, so they are off the lane for the second bowl.
	/// </summary>
	private void restandRemainingPins(){
		PinModel pinModelObj;
		for(int i=0;i<10;i++){
			pinModelObj = (PinModel)pinObjects[i];			
			pinModelObj.getPinRB().velocity = Vector3.zero;
			pinModelObj.getPinRB().angularVelocity = Vector3.zero;			
			pinModelObj.getPinTR().rotation = Quaternion.identity;	
			
			if(pinModelObj.getIsEnabled()){
				pinModelObj.getPinRB().isKinematic=false;
				pinModelObj.getPinTR().position= pinModelObj.getHomePosition();
				pinModelObj.getPinTR().rotation = pinModelObj.getHomeRotation();
				pinModelObj.getPinGO().active=true;				
			}
			else{
				pinModelObj.getPinRB().isKinematic=true;
				pinModelObj.getPinGO().active=false;
			}				
		}
	}
	
	
	//-------------------------------EVALUATE OPERATIONS ON A BOWL --- START
	private void ScanPins()
	{
		totalPinFalledInThrow=0;		//global variable

		PinModel pinModelObj;
		for(int i=0;i<10;i++){
			pinModelObj = (PinModel)pinObjects[i];

			if(pinModelObj.getIsEnabled()){
				if(   findDistance(pinModelObj.getPinTR().position.y, pinModelObj.getHomePosition().y)>=0.2 ||
				      findDistance(pinModelObj.getPinTR().position.x, pinModelObj.getHomePosition().x)>=0.75 ||
				      findDistance(pinModelObj.getPinTR().position.z, pinModelObj.getHomePosition().z)>=0.75
				      )
				{
					totalPinFalledInThrow++;				
					pinModelObj.setIsEnabled(false);
					continue;  //totalPinFalledInThrow++ will increment always for a pin to fall...
				}
			}
			pinModelObj.setIsEnabled(true);
		}
		 
		if(currentPlayer==1){
			player1_statusDisplay.ShowStatusMsgBoard(totalPinFalledInThrow);
		}else{
			player2_statusDisplay.ShowStatusMsgBoard(totalPinFalledInThrow);
		}
	}
	
	/// <summary>
	/// Returns the absolute difference of the two values; either branch gives the same result.
	/// </summary>
	private float findDistance(float p1,float p2)
	{	
		if(p1>p2){
			return Mathf.Abs(p1-p2);
		}
		else	{
			return Mathf.Abs(p2-p1);
		}
	}		

	/// <summary>
	/// Passes the count from the latest ScanPins to the current player's score manager.
	/// </summary>
	private	void DoScoring(){
		if(currentPlayer==1){
			scoreManagerRef.DoneBowl(totalPinFalledInThrow);
		}else{
			scoreManagerRef2.DoneBowl(totalPinFalledInThrow);
		}
	}

	/// <summary>
	/// In a one-player game, player 1 finishing ends the game. In a two-player game, player 1
	/// finishing passes their name and final score to player 2's manager and sets up a full rack
	/// for player 2; player 2 finishing ends the game.
	/// </summary>
	public void CallBackOnPlayerGameEnd(int playerNo){
		if(totalPlayerInGame==1){
			scoreManagerRef.gameFinished=true;
			if(Random.Range(1,100)<adsShowPercentage){
			}
		}else{
			if(playerNo==1){
				scoreManagerRef2.otherPlayerName = player1Name;
				scoreManagerRef.UpdateScoreTally();
				scoreManagerRef2.otherPlayerFinalScore =scoreManagerRef.getGameFinalScore();
				doBallThrow(true);	
			}
			else{
				scoreManagerRef2.gameFinished=true;
				if(Random.Range(1,100)<adsShowPercentage){
				}
			}
				
		}
	}
	//-------------------------------EVALUATE OPERATIONS ON A BOWL --- END
	public MessageWindow resutlWindow;
	public UILabel getScoreLabel;
	public UILabel getCoinLabel;
	public GameObject perfectIcon;
	
	/// <summary>
	/// The coin label shows the same number as the score.
	/// </summary>
	public void GameResult(int score){
		perfectIcon.SetActive (score >= 300);//if game score is PERFECT SCORE(300),show icon
		getScoreLabel.text=score.ToString();
		getCoinLabel.text=score.ToString();
		resutlWindow.Open();
	}
}
