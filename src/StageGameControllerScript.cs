/*
 * Runs one stage of a single-player bowling game, though the code also holds a second player's
 * score objects. Start builds the scene in order: it spawns the ball, two score-manager prefabs
 * and ten pins, then applies the selected ball's settings and the lane textures, then reads the
 * stage's star thresholds and gimmick rows from StageData. When a roll ends, finishedRolling uses
 * Invoke to schedule ScanPins, then AnimatePinSetter, then DoScoring. ScanPins counts displaced
 * pins into a field, the current player's status display shows the result, and DoScoring passes
 * that count to the score manager. At the end, ContinueWindow and GameResult turn the score into
 * stars and coins, update SaveData and post a log through JsonController.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Globalization;
using JALNEDOR.Json;

/// <summary>
/// 今回は、コイン稼ぎゲームの為、ターン制のゲームではゲーム中ではない。
/// 
/// ユーザー選択ボウリング玉(購入したボウリング玉)、 画像ファイルをロードして、モデルに適用。
/// </summary>
public class StageGameControllerScript : MonoBehaviour
{
	/// <summary>
	/// 攻略編のステージNO
	/// </summary>
	public static int stageNo = 1;

	public Camera mainCamera;
	public GameObject ballPrefab;
	public GameObject pinPrefab;
	public GameObject playerOperationPrefab;
	/// <summary>
	/// Scratch reference reused for both prefab instantiations; after initializeGameObjects it
	/// points at player 2's instance.
	/// </summary>
	private GameObject tempPlayerPrefabRef;
	public GameObject scoreManagerParent;
	/// <summary>
	/// Player 1's score manager. Only this one drives the star sprites in Update and is used by
	/// Continue, BackScore and BackTitle.
	/// </summary>
	private Player_Stage_Operation_ScoreManagerScript scoreManagerRef;
	private Player_Stage_Operation_ScoreManagerScript scoreManagerRef2;
	private Player_Stage_Operation_BaseScript baseScriptRef;
	private Player_Stage_Operation_BaseScript baseScriptRef2;
	public CameraControllerScript theCamera;
	public GameObject pinSetter;
	public SetGuid guid;

	private GameObject aBall;
	private GameObject ballStartPoint;
	private PinSetterScript pinSetterScript;
	private ArrayList pinPoints;
	/// <summary>
	/// Holds one PinModel per pin, where index i is pin i+1. Every loop over it is hard-coded to 10
	/// entries.
	/// </summary>
	private ArrayList pinObjects;
	/// <summary>
	/// Parallel to pinObjects, with the same indexes. It is used only to reach each pin's
	/// AudioSource for muting.
	/// </summary>
	private ArrayList pinScripts;

	public DiamondManager diamondManager;

	/// <summary>
	/// Written by ScanPins and read by DoScoring about one second later, so DoScoring depends on
	/// ScanPins having run first for the same roll.
	/// </summary>
	private int totalPinFalledInThrow;
	/// <summary>
	/// Makes doGameEnd call writeGameScoreToDB only once per game. reInitializeGameObjects clears
	/// it for the next game.
	/// </summary>
	private bool gameScoreWrittenToDB;

	private int totalPlayerInGame;
	private string player1Name;
	private string player2Name;
	private int userBallSelectionIndex;
	private int soundStatus; //0:mute, 1:unmute
	private int currentPlayer; //1-player1, 2-player2
	private int adsShowPercentage;
	private string chosenLaneIdFull;
	private string chosenLaneId;

	private BallThrowStatusDisplay player1_statusDisplay;
	private BallThrowStatusDisplay player2_statusDisplay;

	private Texture2D texCustomizedLaneLeftWall;
	private Texture2D texCustomizedLaneRightWall;
	private Texture2D texCustomizedLaneCornerCommon;
	private Texture2D texCustomizedLaneCornerLeft;
	private Texture2D texCustomizedLaneCornerRight;
	private Texture2D texCustomizedLaneBackPlainParent;
	private Texture2D texCustomizedLaneRoof;
	private Texture2D texCustomizedLaneRoof2;
	private Texture2D texCustomizedLaneTable;
	private Texture2D texCustomizedLaneTableFloorCommon;
	private Texture2D texCustomizedLaneTableFloorLeft;
	private Texture2D texCustomizedLaneTableFloorRight;
	private Texture2D texBackBoardType2;
	private Texture2D texBackBoardType3;

	/// <summary>
	/// Tracks frame and bowl numbers for one player and decides which celebration animation to play
	/// after each roll. Its constructor uses GameObject.Find, so the five GuiTexture objects must
	/// already exist in the scene. Both instances share the same animation components.
	/// </summary>
	private class BallThrowStatusDisplay
	{

		/// <summary>
		/// Counts strikes on first bowls in a row. Any non-strike first bowl resets it, and so does
		/// any second bowl.
		/// </summary>
		private int consecutiveStrikeCount;
		/// <summary>
		/// Pins knocked down on the frame's first bowl. The second bowl adds to it to test for a
		/// spare.
		/// </summary>
		private int firstBowlPinCount;
		/// <summary>
		/// Both counters are 1-based. In frame 10 the bowl number keeps rising past 2 instead of
		/// wrapping.
		/// </summary>
		private int presentFrameNo = 1;
		private int presentBowlNo = 1;
		private GameObject  backWallBox = GameObject.Find("back_wall_main");
		private Texture2D texBoardDefault;

		private AnimStrikeScript  strikeScript;  
		private AnimDoubleScript  doubleScript;  
		private AnimTurkeyScript  turkeyScript;  
		private AnimSpareScript   spareScript;  
		private AnimGutterScript  gutterScript;  

		public BallThrowStatusDisplay()
		{
			strikeScript  = GameObject.Find ("GuiTexture_Strike" ).GetComponent<AnimStrikeScript >();
			strikeScript.setDoAnimation (false);

			doubleScript  = GameObject.Find ("GuiTexture_Double" ).GetComponent<AnimDoubleScript >();
			doubleScript.setDoAnimation (false);

			turkeyScript  = GameObject.Find ("GuiTexture_Turkey" ).GetComponent<AnimTurkeyScript >();
			turkeyScript.setDoAnimation (false);

			spareScript = GameObject.Find ("GuiTexture_Spare").GetComponent<AnimSpareScript >();
			spareScript.setDoAnimation (false);

			gutterScript = GameObject.Find ("GuiTexture_Gutter").GetComponent<AnimGutterScript >();
			gutterScript.setDoAnimation (false);
		}

        /// <summary>
        /// Restores the start-of-game state and stops every animation. reInitializeGameObjects
        /// calls it for Play Again.
        /// </summary>
        public void resetObject()
		{
			consecutiveStrikeCount = 0;
			presentFrameNo = 1;
			presentBowlNo = 1;
			firstBowlPinCount = 0;

			strikeScript.setDoAnimation (false);
			doubleScript.setDoAnimation (false);
			turkeyScript.setDoAnimation (false);
			spareScript.setDoAnimation (false);
			gutterScript.setDoAnimation (false);
		}

		private void cancelAllAnimation()
		{
			strikeScript.setDoAnimation (false);
			doubleScript.setDoAnimation (false);
			turkeyScript.setDoAnimation (false);
			spareScript.setDoAnimation (false);
			gutterScript.setDoAnimation (false);
		}

		/// <summary>
		/// Sets the board msg.
		/// Display on status board: Strike/Turkey/Gutter/Spare/Double_strike
		/// </summary>
		/// <param name="totalPinFalled">Number of pins knocked down.</param>
		public void ShowStatusMsgBoard (int totalPinFalled)
		{
			// Default plays no animation and no sound. The switch below only reacts to the five
			// named results.
			ThrowStatus presentThrowStatus = ThrowStatus.Default;

			// Worked trace: strikes in frames 1, 2 and 3 bring the streak to 1, 2 and 3, which
			// show Strike, Double_strike and Turkey. A fourth strike in a row shows Turkey again
			// because the test is >= 3.
			if (presentBowlNo == 1)
			{
				if (totalPinFalled == 0)
				{
					//Gutter
					presentThrowStatus = ThrowStatus.Gutter;
					consecutiveStrikeCount = 0;
				}
				else if (totalPinFalled == 10)
				{
					//Strike
					consecutiveStrikeCount++;
					if (consecutiveStrikeCount >= 3)
					{
						presentThrowStatus = ThrowStatus.Turkey;
					}
					else if (consecutiveStrikeCount == 2)
					{
						presentThrowStatus = ThrowStatus.Double_strike;
					}
					else
					{
						presentThrowStatus = ThrowStatus.Strike;
					}

				}
				else
				{
					presentThrowStatus = ThrowStatus.Default;
					consecutiveStrikeCount = 0;
				}
				// Stored even for a strike. In frames 1–9 the frame advance below clears it, but
				// in frame 10 it carries into bowl 2.
				firstBowlPinCount = totalPinFalled;
			}
			else if (presentBowlNo == 2)
			{
				// In frame 10 after a strike, firstBowlPinCount is 10. A second bowl of 0 shows
				// Gutter, and any other count gives 10 + n, which is not 10, so it shows Default.
				// A third bowl matches neither branch and shows Default.
				consecutiveStrikeCount = 0;
				if (totalPinFalled == 0)
				{
					//Gutter
					presentThrowStatus = ThrowStatus.Gutter;
				}
				else if ((firstBowlPinCount + totalPinFalled) == 10)
				{
					//Spare
					presentThrowStatus = ThrowStatus.Spare;
				}
				else
				{
					presentThrowStatus = ThrowStatus.Default;
				}
			}

			//---------------
			switch (presentThrowStatus)
			{
				   case ThrowStatus.Strike:
					// Spare, Double_strike and Turkey also raise the static strikeCount, so the
					// counter sent to the logs counts every celebrated roll and not only single
					// strikes.
					++StageGameControllerScript.strikeCount;
					MainManager.instance.PlaySound(MainManager.SoundType.Cheer);
					strikeScript.setDoAnimation (true);
					break;

				case ThrowStatus.Spare:
					++StageGameControllerScript.strikeCount;
					MainManager.instance.PlaySound(MainManager.SoundType.Cheer);
					spareScript.setDoAnimation (true);
					break;

				case ThrowStatus.Double_strike:
					++StageGameControllerScript.strikeCount;
					MainManager.instance.PlaySound(MainManager.SoundType.Cheer);
					doubleScript.setDoAnimation (true);
					break;

				case ThrowStatus.Turkey:
					++StageGameControllerScript.strikeCount;
					MainManager.instance.PlaySound(MainManager.SoundType.Cheer);
					turkeyScript.setDoAnimation (true);
					break;

				case ThrowStatus.Gutter:
				    // A gutter raises the static gutterCount and plays the animation without the
				    // cheer sound.
				    ++StageGameControllerScript.gutterCount;
					gutterScript.setDoAnimation (true);
					break;

				default:
					break;
			}
			//---------------
			if (((presentBowlNo == 1) && (totalPinFalled == 10) && presentFrameNo < 10) || 
				((presentBowlNo == 2) && (presentFrameNo < 10)))
			{
				++presentFrameNo;
				presentBowlNo = 1;
				firstBowlPinCount = 0;
			}
			else
			{
				++presentBowlNo;
			}

		}

	};
    
	/// <summary>
	/// The static counters are reset here because static fields keep their values when Next reloads
	/// the scene. Calling interstitial.LoadAd here prepares the ad that GameResult later shows.
	/// </summary>
	void Start() {
        MainManager.instance.admobBannerMediation.CloseAd(); //バナー広告を消す
        gutterCount = 0;
        strikeCount = 0;

		MainManager.instance.SetBGM(MainManager.BgmType.GamePlay);

        //広告の初期化
        interstitial.LoadAd();

        //曲げ方選択UI
        curveMaterial.mainTexture = Resources.Load("curveline_" + linenum + "_" + linenum) as Texture2D;
        //ステージ番号初期化
        stageNoInput.value = stageNo.ToString();

        //変数初期化
        totalPlayerInGame = 1;
		player1Name = "Bowler1";
		player2Name = "Bowler2";
		userBallSelectionIndex = Constants.BALL_INDEX_DEFAULT;
		soundStatus = 1;
		chosenLaneIdFull = Constants.LANE_ID_DEFAULT;
		chosenLaneId = chosenLaneIdFull.Substring(32); //remove prefix

		// Must run before InitBall and muteAllAudioSource, which read aBall and pinScripts.
		initializeGameObjects();

		//その他i変更
		chosenLaneId = "lane_105";
		// InitBall replaces the curve-guide texture set above with one built from the saved ball's
		// curve and line numbers.
		InitBall();

		// Pins start muted. finishedRolling unmutes them only when soundStatus is non-zero, and
		// restandAllPins mutes them again.
		muteAllAudioSource();

		// Both displays are created, but ScanPins updates only the one that matches currentPlayer.
		player1_statusDisplay = new BallThrowStatusDisplay();
		player2_statusDisplay = new BallThrowStatusDisplay();

		// lane_100 keeps the textures already in the scene. Every other lane id is retextured from
		// Resources.
		if(!string.Equals(chosenLaneId,"lane_100"))
		{
			organizeLaneEnvironment();
		}

		// Runs last, once the ball, pins and lane exist, so that the gimmick objects are placed
		// into a finished scene.
		InitStage();
	}
    /// <summary>
    /// Each gimmick row (Gimick1–4) is a string of codes separated by underscores, one code per
    /// lane column; the four rows differ only in laneList and z position. For example, "0_3_0_9_0"
    /// leaves columns 0, 2 and 4 empty, puts gimickList[2] at x 1.6 with laneList1[1].Init(10), and
    /// calls laneList1[3].Init(1) without spawning anything. Each laneList must have at least as
    /// many entries as its row has codes. int.Parse throws if a code is not numeric.
    /// </summary>
    private void InitStage(){
        //ステージデータから難易度を初期化
        //難易度
        star1 = int.Parse(StageData.Get(stageNo - 1, StageData.DataOffset.Star1));
        // StageData is indexed from 0 while stageNo starts at 1, hence stageNo - 1 in every
        // lookup.
        star2 = int.Parse(StageData.Get(stageNo - 1, StageData.DataOffset.Star2));
        star3 = int.Parse(StageData.Get(stageNo - 1, StageData.DataOffset.Star3));
        //Gimick
        string gimick =StageData.Get(stageNo - 1, StageData.DataOffset.Gimick1);
        string[] strGs = gimick.Split('_');
        // Code "0" leaves the column untouched. Codes 9 and 12 only set the lane value, and every
        // other code n also spawns gimickList[n-1].
        for (int i = 0; i < strGs.Length; i++) {
            if (strGs[i] != "0") {
                // ギミックが9の場合は、X(ペナルティ)
                if (strGs[i] == "9") {
                    laneList1[i].Init(1);
                    continue;
                } else if (strGs[i] == "12") {
                    // ギミックが12の場合は、/(左右移動不可)
                    laneList1[i].Init(0);
                    continue;
                } else {
                    laneList1[i].Init(10);
                    // getx turns the column index into an x position. The y is fixed at 1 and the
                    // z at 15.7 for this first row.
                    float posx = getx(i);
                    GameObject obj = Instantiate(gimickList[int.Parse(strGs[i]) - 1], new Vector3(posx, 1f
                        , 15.7f), new Quaternion());
                    // Removing "(Clone)" gives the spawned object the same name as its prefab.
                    obj.name = obj.name.Replace("(Clone)", string.Empty);
                    // warp_count is shared by all four rows. Scanning row by row and then column
                    // by column, the first code 7 becomes warp1 and is named "Warp1". Every later
                    // one is assigned to warp2, so a third would replace the second in that field.
                    if (strGs[i] == "7") {
                        obj.name = "Warp" + warp_count;
                        if (warp_count == 1) {
                            warp1 = obj;
                        } else {
                            warp2 = obj;
                        }
                        warp_count += 1;
                    }
                }
            }
        }
        // Same handling as the first row, but it fills laneList2 and places objects at z 44.5.
        gimick = StageData.Get(stageNo - 1, StageData.DataOffset.Gimick2);
        strGs = gimick.Split('_');
        for (int k = 0; k < strGs.Length; k++) {
            if (strGs[k] != "0") {
                // ギミックが9の場合は、X(ペナルティ)
                if (strGs[k] == "9") {
                    laneList2[k].Init(1);
                    continue;
                } else if (strGs[k] == "12") {
                    // ギミックが12の場合は、/(左右移動不可)
                    laneList2[k].Init(0);
                    continue;
                } else {
                    laneList2[k].Init(10);
                    float posx = getx(k);
                    GameObject obj = Instantiate(gimickList[int.Parse(strGs[k]) - 1], new Vector3(posx, 1f, 44.5f), new Quaternion());
                    obj.name = obj.name.Replace("(Clone)", string.Empty);
                    if (strGs[k] == "7") {
                        obj.name = "Warp" + warp_count;
                        if (warp_count == 1) {
                            warp1 = obj;
                        } else {
                            warp2 = obj;
                        }
                        warp_count += 1;
                    }
                }
            }
        }
        // Third row: laneList3, with z 73.3.
        gimick = StageData.Get(stageNo - 1, StageData.DataOffset.Gimick3);
        strGs = gimick.Split('_');
        for (int l = 0; l < strGs.Length; l++) {
            if (strGs[l] != "0") {
                // ギミックが9の場合は、X(ペナルティ)
                if (strGs[l] == "9") {
                    laneList3[l].Init(1);
                    continue;
                } else if (strGs[l] == "12") {
                    // ギミックが12の場合は、/(左右移動不可)
                    laneList3[l].Init(0);
                    continue;
                } else {
                    laneList3[l].Init(10);
                    float posx = getx(l);
                    GameObject obj = Instantiate(gimickList[int.Parse(strGs[l]) - 1], new Vector3(posx, 1f, 73.3f), new Quaternion());
                    obj.name = obj.name.Replace("(Clone)", string.Empty);
                    if (strGs[l] == "7") {
                        obj.name = "Warp" + warp_count;
                        if (warp_count == 1) {
                            warp1 = obj;
                        } else {
                            warp2 = obj;
                        }
                        warp_count += 1;
                    }
                }
            }
        }
        // Fourth row: laneList4, with z 102.1.
        gimick = StageData.Get(stageNo - 1, StageData.DataOffset.Gimick4);
        strGs = gimick.Split('_');
        for (int m = 0; m < strGs.Length; m++) {
            if (strGs[m] != "0") {
                // ギミックが9の場合は、X(ペナルティ)
                if (strGs[m] == "9") {
                    laneList4[m].Init(1);
                    continue;
                } else if (strGs[m] == "12") {
                    // ギミックが12の場合は、/(左右移動不可)
                    laneList4[m].Init(0);
                    continue;
                } else {
                    laneList4[m].Init(10);
                    float posx = getx(m);
                    GameObject obj = Instantiate(gimickList[int.Parse(strGs[m]) - 1], new Vector3(posx, 1f, 102.1f), new Quaternion());
                    obj.name = obj.name.Replace("(Clone)", string.Empty);
                    if (strGs[m] == "7") {
                        obj.name = "Warp" + warp_count;
                        if (warp_count == 1) {
                            warp1 = obj;
                        } else {
                            warp2 = obj;
                        }
                        warp_count += 1;
                    }
                }
            }
        }
    }

    /// <summary>
    /// レーン列番号からギミックのX座標を返す
    /// </summary>
    private float getx(int i)
    {
        // Columns 0–4 map to x 3.2, 1.6, 0, -1.6 and -3.2, a step of 1.6. Any other index falls
        // through to 0, the same as the centre column.
        float posx = 0f;
        switch (i)
        {
            case 0:
                posx = 3.2f;
                break;
            case 1:
                posx = 1.6f;
                break;
            case 2:
                posx = 0f;
                break;
            case 3:
                posx = -1.6f;
                break;
            case 4:
                posx = -3.2f;
                break;
        }
        return posx;
    }

	public List<GameObject> gimickList;

    /// <summary>
    /// Starts at 1 so that the first warp is named "Warp1". InitStage increases it once per code 7.
    /// </summary>
    private int warp_count = 1;

    public GameObject warp1;
    public GameObject warp2;
    public List<Lane> laneList1;
    public List<Lane> laneList2;
    public List<Lane> laneList3;
    public List<Lane> laneList4;

    /// <summary>
    /// Added up each frame in Update and sent in the logs as whole seconds, with the fraction cut
    /// off.
    /// </summary>
    private float playtime = 0;
    /// <summary>
    /// Counts video-reward rollbacks. ResetBall shows the reward button only while this is 0 or
    /// less, so it can be used once per stage.
    /// </summary>
    private int reward = 0;
    /// <summary>
    /// Counts continues bought. ContinueWindow offers the continue window only while this is 0.
    /// </summary>
    private int continuecount = 0;
    private int star1=0;
    private int star2=0;
    private int star3=0;

    public BoxCollider florCollider;
    public Camera zoomInCamera;
    public Camera zoomOutCamera;
    public UISprite cameraIcon;
    public GameObject cameraButton;
    public GameObject rewardButton;
    public MessageWindow videoRewardWindow;
    public GameObject menuButton;
    public UISprite star_1;
    public UISprite star_2;
    public UISprite star_3;
    public JALNEDOR.Ad.AdLauncher interstitial;

    /// <summary>
    /// Static counters, reset in Start, changed by the status display and BackScore, and sent in
    /// both logs.
    /// </summary>
    public static int gutterCount;
    public static int strikeCount;

    // 参考にするスプライトを変数にして開けとく
    GameObject gobj;
	/// <summary>
	/// Scratch fields that drawTexturesBasedOnlane reuses for each lookup in turn.
	/// </summary>
	private Texture2D tex;

	void organizeLaneEnvironment()
	{
		drawTexturesBasedOnlane();
	}

	/// <summary>
	/// Texture paths follow the pattern "&lt;laneId&gt;/&lt;part&gt;_&lt;laneId&gt;", for example
	/// "lane_102/left_wall_lane_102". If a texture is missing, Resources.Load returns null and the
	/// material gets no texture. If a named object is missing, GetComponent throws.
	/// </summary>
	void drawTexturesBasedOnlane()
	{
		gobj = GameObject.Find ("left_wall");
		tex = Resources.Load (chosenLaneId + "/left_wall_" + chosenLaneId) as Texture2D;
		gobj.GetComponent<Renderer> ().material.mainTexture = tex;

		gobj = GameObject.Find ("right_wall");
		tex = Resources.Load (chosenLaneId + "/right_wall_" + chosenLaneId) as Texture2D;
		gobj.GetComponent<Renderer> ().material.mainTexture = tex;

		gobj = GameObject.Find ("back_wall_small");
		tex = Resources.Load (chosenLaneId + "/back_" + chosenLaneId) as Texture2D;
		gobj.GetComponent<Renderer> ().material.mainTexture = tex;

		gobj = GameObject.Find ("roof_small");
		tex = Resources.Load (chosenLaneId + "/roof_" + chosenLaneId) as Texture2D;
		gobj.GetComponent<Renderer> ().material.mainTexture = tex;

		gobj = GameObject.Find ("table_floor_left");
		tex = Resources.Load (chosenLaneId + "/left_floor_" + chosenLaneId) as Texture2D;
		gobj.GetComponent<Renderer> ().material.mainTexture = tex;

		if (chosenLaneId.Equals ("lane_102"))
		{
			// gobj still points at table_floor_left here, so for lane_102 the left floor texture
			// repeats 10 times along V.
			gobj.GetComponent<Renderer> ().material.mainTextureScale = new Vector2 (1, 10);
		}

		gobj = GameObject.Find("table_floor_right");
		tex = Resources.Load(chosenLaneId + "/right_floor_" + chosenLaneId) as Texture2D;
		gobj.GetComponent<Renderer>().material.mainTexture = tex;
		if(chosenLaneId.Equals("lane_102"))
		{
			gobj.GetComponent<Renderer>().material.mainTextureScale = new Vector2(1,10);
		}
		// For lane_104, one texture loaded from Resources is applied to all five horizontal-line
		// objects.
		if (chosenLaneId.Equals ("lane_104"))
		{
			tex = Resources.Load ("player2_name_bg") as Texture2D;
			//左右横型コーナー部分
			gobj = GameObject.Find ("Horizontal_Line");
			gobj.GetComponent<Renderer> ().material.mainTexture = tex;

			//左矢印水平線
			gobj = GameObject.Find ("Horizontal_Line_LeftArrow1");
			gobj.GetComponent<Renderer> ().material.mainTexture = tex;

			gobj = GameObject.Find ("Horizontal_Line_LeftArrow2");
			gobj.GetComponent<Renderer> ().material.mainTexture = tex;

			gobj = GameObject.Find ("Horizontal_Line_RightArrow1");
			gobj.GetComponent<Renderer> ().material.mainTexture = tex;

			gobj = GameObject.Find ("Horizontal_Line_RightArrow2");
			gobj.GetComponent<Renderer> ().material.mainTexture = tex;
		}
	}

	/// <summary>
	/// Every frame compares player 1's current score with each threshold: "star_3" marks a reached
	/// star and "star_4" one not yet reached. It also calls MainManager.UpdateVideo every frame.
	/// </summary>
	void Update()
	{
        //ステージのスコア基準でスターを染色
        playtime += Time.deltaTime;
        if (star1 <= scoreManagerRef.GetCurrentScore()){
            star_1.spriteName = "star_3";
        } else {
            star_1.spriteName = "star_4";
        }
        if (star2 <= scoreManagerRef.GetCurrentScore()) {
            star_2.spriteName = "star_3";
        } else {
            star_2.spriteName = "star_4";
        }
        if (star3 <= scoreManagerRef.GetCurrentScore()) {
            star_3.spriteName = "star_3";
        } else {
            star_3.spriteName = "star_4";
        }

        MainManager.instance.UpdateVideo();
    }

	void OnGUI()
	{

	}

	/// <summary>
	/// The ball is named "strike_ball" and follows the camera. Pin k is spawned at the object
	/// "Pin&lt;k&gt;_Position" and named "pin_&lt;k&gt;". Only player 1's score-manager instance
	/// has its local position and scale reset after being parented. Player 1 starts with the turn.
	/// </summary>
	private void initializeGameObjects()
	{
		ballStartPoint = GameObject.Find("BALL_START_POSITION");
		aBall = Instantiate(ballPrefab, ballStartPoint.transform.position, ballStartPoint.transform.rotation);
		aBall.name = "strike_ball";
		
		//initialize player management objects for score,animation
		//player 1
		tempPlayerPrefabRef = Instantiate(playerOperationPrefab, transform.position, Quaternion.identity);
		tempPlayerPrefabRef.transform.SetParent(scoreManagerParent.transform);
		tempPlayerPrefabRef.transform.localPosition = Vector3.zero;
		tempPlayerPrefabRef.transform.localScale = Vector3.one;
		baseScriptRef = tempPlayerPrefabRef.GetComponent<Player_Stage_Operation_BaseScript>();
		scoreManagerRef = tempPlayerPrefabRef.GetComponent<Player_Stage_Operation_ScoreManagerScript>();
		scoreManagerRef.Init();
		scoreManagerRef.SetGameController(this);
		scoreManagerRef.setPlayerNameNumberCount(player1Name, 1, totalPlayerInGame);
		
		//player 2
		tempPlayerPrefabRef = Instantiate(playerOperationPrefab, transform.position, Quaternion.identity);
		tempPlayerPrefabRef.transform.SetParent(scoreManagerParent.transform);
		baseScriptRef2 = tempPlayerPrefabRef.GetComponent<Player_Stage_Operation_BaseScript>();
		scoreManagerRef2 = tempPlayerPrefabRef.GetComponent<Player_Stage_Operation_ScoreManagerScript>();
		scoreManagerRef2.Init();
		scoreManagerRef2.SetGameController(this);
		scoreManagerRef2.setPlayerNameNumberCount(player2Name, 2, totalPlayerInGame);
		
		theCamera.SetTarget(aBall.transform);
		
		pinSetterScript = pinSetter.GetComponent<PinSetterScript>();
		// The pin setter stays still until AnimatePinSetter turns its animation on.
		pinSetterScript.setDoAnimation(false);//first do not do animation

		//populate pin positions
		pinObjects = new ArrayList();
		pinScripts = new ArrayList();
		
		for(int i=0; i<10; i++)
		{
			GameObject aPinPositionTransform, pinGameObject;			
			
			aPinPositionTransform = GameObject.Find("Pin" + (i+1) + "_Position");
			pinGameObject = Instantiate(pinPrefab, aPinPositionTransform.transform.position, aPinPositionTransform.transform.rotation);
			pinGameObject.name = "pin_" + (i+1);
			
			PinModel aPinModel = new PinModel();
			aPinModel.setPinGO(pinGameObject);
			aPinModel.setPinRB(pinGameObject.GetComponent<Rigidbody>());
			aPinModel.setPinTR(pinGameObject.transform);
			// The transform right after spawning becomes the home pose. ScanPins measures
			// displacement from it, and both restand methods return pins to it.
			aPinModel.setHomePosition(pinGameObject.transform.position);
			aPinModel.setHomeRotation(pinGameObject.transform.rotation);
			aPinModel.setIsEnabled(true);
			pinObjects.Add(aPinModel);
			pinScripts.Add(pinGameObject.GetComponent<PinScript>());
		}
		
		totalPinFalledInThrow = 0;
		gameScoreWrittenToDB = false;
		currentPlayer = 1;
		baseScriptRef.setIsThisPlayerTurn(true);
		baseScriptRef2.setIsThisPlayerTurn(false);
		scoreManagerRef.setIsThisPlayerTurn(true);
		scoreManagerRef2.setIsThisPlayerTurn(false);
	}

	/// <summary>
	/// Resets scores, turn and status displays without recreating any objects. It relies on Start
	/// having built both displays and both score managers.
	/// </summary>
	private void reInitializeGameObjects()
	{
		//initialize player management objects for score,animation
		//player 1
		scoreManagerRef.reInitialize();
		
		//player 2
		scoreManagerRef2.reInitialize();
		
		totalPinFalledInThrow = 0;
		gameScoreWrittenToDB = false;
		currentPlayer = 1;
		baseScriptRef.setIsThisPlayerTurn(true);
		baseScriptRef2.setIsThisPlayerTurn(false);
		scoreManagerRef.setIsThisPlayerTurn(true);
		scoreManagerRef2.setIsThisPlayerTurn(false);
		
		//clear all graphics
		player1_statusDisplay.resetObject();
		player2_statusDisplay.resetObject();
	}


	public void AnimatePinSetter()
	{
		pinSetterScript.setDoAnimation(true);
	}
	
	/// <summary>
	/// Timings from now: the pin scan at 1.6 s gives the pins time to settle, the pin setter at
	/// 1.75 s moves after the count is taken, and scoring at 2.6 s reads the stored count. Each
	/// CancelInvoke clears a pending call first, so a second call restarts the timers instead of
	/// queuing duplicates.
	/// </summary>
	public void finishedRolling()
	{
		unMuteAllAudioSource ();
		CancelInvoke ("ScanPins");
		Invoke ("ScanPins", 1.6f);
		CancelInvoke ("AnimatePinSetter");
		Invoke ("AnimatePinSetter", 1.75f);
		CancelInvoke ("DoScoring");
		Invoke ("DoScoring", 2.6f);

        MainManager.instance.StopSound(MainManager.SoundType.Bowling_ball);

        //反射ギミック初期化
        if (warp1 != null)
        {
            warp1.SetActive(true);
        }
        if(warp2 != null)
        {
            warp2.SetActive(true);
        }

    }
	
	/// <summary>
	/// true restands all ten pins, and false keeps knocked pins hidden for the second bowl. Only
	/// two-player games check the turn handover, 2 s later.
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
		
		ResetBall ();
		guid.ResetGuid ();
		if (totalPlayerInGame == 2) 
		{
			CancelInvoke ("CheckPlayerTurn");
			Invoke ("CheckPlayerTurn", 2f);
		}
	}
	

	public void ResetBall()
	{
        // SendMessage calls ResetBall on any script on the ball object. The reward button needs
        // stage rewards left, no reward used yet this stage, and a video ready.
        aBall.SendMessage ("ResetBall");
        cameraButton.SetActive(true);
        rewardButton.SetActive(SaveData.StageRewardCount > 0 && reward <= 0 && MainManager.instance.VideoReady());
        menuButton.SetActive(true);
    }
	

	/// <summary>
	/// Hands the turn over only when the current player's frame is finished. It clears the incoming
	/// player's frame-finished flag so that player must finish a frame before the next swap.
	/// </summary>
	public void CheckPlayerTurn()
	{
		if(currentPlayer == 1)
		{
			if(scoreManagerRef.currentFrameFinished)
			{
				baseScriptRef.setIsThisPlayerTurn(false);
				baseScriptRef2.setIsThisPlayerTurn(true);
				scoreManagerRef.setIsThisPlayerTurn(false);
				scoreManagerRef2.setIsThisPlayerTurn(true);
                scoreManagerRef2.currentFrameFinished = false;
				currentPlayer = 2;
			}
		}
		else
		{
			if(scoreManagerRef2.currentFrameFinished)
			{
				baseScriptRef2.setIsThisPlayerTurn(false);
				baseScriptRef.setIsThisPlayerTurn(true);
				scoreManagerRef2.setIsThisPlayerTurn(false);
				scoreManagerRef.setIsThisPlayerTurn(true);
                scoreManagerRef.currentFrameFinished = false;
                currentPlayer = 1;
			}
		}
	}
	
	/// <summary>
	/// choice 0 quits the application, and 1 resets and restands all pins for a new game. Any other
	/// value only updates the tallies and the write guard.
	/// </summary>
	public void doGameEnd(int choice)
	{
		scoreManagerRef.UpdateScoreTally();
		scoreManagerRef2.UpdateScoreTally();

		if(gameScoreWrittenToDB == false)
		{
			writeGameScoreToDB();
			gameScoreWrittenToDB = true;
		}
		
		if(choice == 0)
		{
			//Quit
			Application.Quit();
		}
		else if(choice == 1)
		{
			//Play Again
			reInitializeGameObjects();
			doBallThrow(true);
		}
		
	}

	private void writeGameScoreToDB()
	{
		int gameFinalScoreOfPlayer1,gameFinalScoreOfPlayer2;
		
		gameFinalScoreOfPlayer1 = scoreManagerRef.getGameFinalScore();
		if(totalPlayerInGame == 2)
		{
			gameFinalScoreOfPlayer2 = scoreManagerRef2.getGameFinalScore();
		}
	}

	#region Sound Handling
	
	/// <summary>
	/// Assumes pinScripts holds all ten entries, so it must run after initializeGameObjects.
	/// </summary>
	private void muteAllAudioSource()
	{
		//Mute For Pin
		PinScript tempPinScript;
		
		for(int i=0; i<10; i++)
		{
			tempPinScript = (PinScript)pinScripts[i];
			tempPinScript.GetComponent<AudioSource>().mute = true;
		}
	}
	
	/// <summary>
	/// Respects soundStatus: 0 keeps the pins muted, and any other value unmutes all ten.
	/// </summary>
	private void unMuteAllAudioSource()
	{
        if (soundStatus != 0)
        {
			//unmute For Pin
			PinScript tempPinScript;
			
			for(int i=0; i<10; i++)
			{
				tempPinScript = (PinScript)pinScripts[i];
				tempPinScript.GetComponent<AudioSource>().mute = false;
			}
        }
        else
        {
			//Mute For Pin
            muteAllAudioSource();
        }
	}
	
	#endregion

	#region Pin Status Judgment Handling
	
	/// <summary>
	/// Every pin gets zero velocity, is made non-kinematic, is re-enabled and activated, then is
	/// moved back to its home pose. The identity rotation is replaced at once by the home rotation.
	/// </summary>
	private void restandAllPins()
	{
		//mute sound after rolling
		muteAllAudioSource();
		
		PinModel tempPinObject;
		for(int i=0; i<10; i++)
		{		
			tempPinObject = (PinModel)pinObjects[i];
			tempPinObject.getPinRB().isKinematic = false;
			tempPinObject.getPinRB().velocity = Vector3.zero;
			tempPinObject.getPinRB().angularVelocity = Vector3.zero;
			tempPinObject.getPinTR().rotation = Quaternion.identity;
			tempPinObject.getPinTR().position = tempPinObject.getHomePosition();
			tempPinObject.getPinTR().rotation = tempPinObject.getHomeRotation();
			tempPinObject.setIsEnabled(true);
			tempPinObject.getPinGO().active = true;
		}
	}
	
	/// <summary>
	/// Relies on the flags from the latest ScanPins. Standing pins go back home, while knocked pins
	/// become kinematic and inactive so they are out of play for the next bowl.
	/// </summary>
	private void restandRemainingPins()
	{
		PinModel tempPinObject;
		for(int i=0; i<10; i++)
		{
			tempPinObject = (PinModel)pinObjects[i];
			tempPinObject.getPinRB().velocity = Vector3.zero;
			tempPinObject.getPinRB().angularVelocity = Vector3.zero;
			tempPinObject.getPinTR().rotation = Quaternion.identity;
			
			if(tempPinObject.getIsEnabled() == true)
			{
				tempPinObject.getPinRB().isKinematic = false;
				tempPinObject.getPinTR().position = tempPinObject.getHomePosition();
				tempPinObject.getPinTR().rotation = tempPinObject.getHomeRotation();
				tempPinObject.getPinGO().active = true;
			}
			else
			{
				tempPinObject.getPinRB().isKinematic = true;
				tempPinObject.getPinGO().active = false;
			}
		}
	}
	
	/// <summary>
	/// A pin counts as fallen if its y moved 0.2 or more from home, or its x or z moved 0.75 or
	/// more. For example, a pin whose y dropped by 0.3 counts, but one that slid 0.5 sideways and
	/// stayed upright does not. Pins already disabled from an earlier bowl are not counted and are
	/// marked enabled again. The count then goes to the current player's status display.
	/// </summary>
	private void ScanPins()
	{
		//do scan and determine the pin status: 
		totalPinFalledInThrow = 0;
		PinModel tempPinObject;
		
		for(int i=0; i<10; i++)
		{
			tempPinObject = (PinModel)pinObjects[i];
			
			if(tempPinObject.getIsEnabled() == true)
			{
				if( 
					(findDistance(tempPinObject.getPinTR().position.y,tempPinObject.getHomePosition().y) >= 0.2) || 
				    (findDistance(tempPinObject.getPinTR().position.x,tempPinObject.getHomePosition().x) >= 0.75) || 
				    (findDistance(tempPinObject.getPinTR().position.z,tempPinObject.getHomePosition().z) >= 0.75)
				  )
				{
					totalPinFalledInThrow++;
					tempPinObject.setIsEnabled(false);
				}
				else
				{
					tempPinObject.setIsEnabled(true);
				}
			}
			else
			{
				tempPinObject.setIsEnabled(true);
			}
		}
		
		if(currentPlayer == 1)
		{
			player1_statusDisplay.ShowStatusMsgBoard (totalPinFalledInThrow);
		}
		else
		{
			player2_statusDisplay.ShowStatusMsgBoard (totalPinFalledInThrow);
		}
	}
	
	/// <summary>
	/// Both branches give the absolute difference, the same as Mathf.Abs(p1 - p2).
	/// </summary>
	private float findDistance(float p1, float p2)
	{
		if(p1 > p2)
		{
			return Mathf.Abs(p1 - p2);
		}
		
		return Mathf.Abs(p2 - p1);
	}
	
	/// <summary>
	/// Sends the count stored by ScanPins about one second earlier to the score manager of the
	/// player whose turn it is.
	/// </summary>
	private void DoScoring()
	{
		//calculate cum pin count for the frame
		//calculate score for the particular player
		if(currentPlayer == 1)
		{
			scoreManagerRef.DoneBowl(totalPinFalledInThrow);
		}
		else
		{
			scoreManagerRef2.DoneBowl(totalPinFalledInThrow);
		}
	}

	#endregion
	
	#region CallBack & Communicate with other script

	/// <summary>
	/// In a one-player game it only marks player 1 finished. When player 1 finishes a two-player
	/// game, player 2 receives player 1's name and final score, and a full restand starts player
	/// 2's play. When player 2 finishes, player 2 is marked finished.
	/// </summary>
	public void CallBackOnPlayerGameEnd(int playerNo)
	{
		if(totalPlayerInGame == 1)
		{
			scoreManagerRef.gameFinished = true;
			if(UnityEngine.Random.Range(1,100) < adsShowPercentage)
			{
			}
		}
		else if(playerNo == 1)
		{
			scoreManagerRef2.otherPlayerName = player1Name;
			scoreManagerRef.UpdateScoreTally();
			scoreManagerRef2.otherPlayerFinalScore = scoreManagerRef.getGameFinalScore();
			doBallThrow(true);
		}
		else
		{
			scoreManagerRef2.gameFinished = true;
			if(UnityEngine.Random.Range(1,100) < adsShowPercentage)
			{
			}
		}

		
	}

    //ゲーム結果表示
    public MessageWindow resutlWindow;
    public UILabel getScoreLabel;
    public UILabel getCoinLabel;
    public UILabel stageNumLabel;
    public GameObject perfectIcon;
    public Animator resultstar_1;
    public Animator resultstar_2;
    public Animator resultstar_3;

    public UILabel nextButtonLabel;

    /// <summary>
    /// Set by GameResult when at least one star is earned. Next uses it to decide whether to
    /// advance the stage.
    /// </summary>
    private bool clearFlag = false;
    public MessageWindow rewardWindow;
    public UISprite clear_Reward_Icon;
    /// <summary>
    /// Thresholds are checked from highest to lowest, so one score earns one star count. The
    /// first-clear test assumes stageStar holds one entry per cleared stage in order. Worked
    /// example on a first clear: a score of 150 that reaches star2 but not star3, with a Star2
    /// bonus of 50 and a CoinFirst rate of 0.2, gives 50 + (int)(0.2 × 150) = 80 coins.
    /// </summary>
    public void GameResult(int score)
    {
        stageNumLabel.text = stageNo.ToString();

        int getcoin = 0;
        bool firstFlag = (SaveData.instance.data.stageStar.Count < stageNo);
        int star = 0;
        if (score >= star3)
        {
            star = 3;
            resultstar_3.enabled =true;
            resultstar_2.enabled = true;
            resultstar_1.enabled = true;
            if (firstFlag)
            {
                getcoin = int.Parse(StageMst.Get(stageNo - 1, StageMst.DataOffset.Star3));
            }
        }
        else if (score >= star2)
        {
            star = 2;
            resultstar_1.enabled = true;
            resultstar_2.enabled = true;
            if (firstFlag)
            {
                getcoin = int.Parse(StageMst.Get(stageNo - 1, StageMst.DataOffset.Star2));
            }
        }
        else if (score >= star1)
        {
            star = 1;
            resultstar_1.enabled = true;

            if (firstFlag)
            {
                getcoin = int.Parse(StageMst.Get(stageNo - 1, StageMst.DataOffset.Star1));
            }
        }
       
        if (firstFlag)
        {
            // The rate is parsed with InvariantCulture so a '.' decimal point reads the same in
            // every locale. The int cast drops the fraction.
            getcoin += (int)(float.Parse(StageMst.Get(stageNo - 1, StageMst.DataOffset.CoinFirst), CultureInfo.InvariantCulture) * score);
        } else
        {
            getcoin += (int)(float.Parse(StageMst.Get(stageNo - 1, StageMst.DataOffset.CoinSecond), CultureInfo.InvariantCulture) * score);
        }

        // Posts the stage log as key/value pairs. This path sends leaving as -1, while BackTitle
        // sends the current score there.
        new JsonController<BowlingJson.LoginJson>(
                URL.InsertLogStage,
            null
            ,null
            ,"generate_id", MainManager.User.GenerateId,
            "stage_no", stageNo,
            "score", score,
            "star", star,
            "continue_count",continuecount,
            "reward",reward,
            "time",(int)playtime,
            "weight_num", weightNum,
            "curve_num", curvenum,
            "leaving", -1,
            "line_num", linenum,
            "gutter", gutterCount,
            "strike", strikeCount
                );

        if (star > 0)
        {
            if (firstFlag)
            {//初回クリアの場合データの追加
                SaveData.instance.data.stageStar.Add(star);
            }
            else
            {
                // A replay only raises the stored star count and never lowers it.
                if(SaveData.instance.data.stageStar[stageNo-1] < star)
                {
                    SaveData.instance.data.stageStar[stageNo - 1] = star;
                }
            }
            // "-1" means the stage has no present item. Any other code is granted through GetItem
            // and shown in the reward window.
            if (StageMst.Get(stageNo -1,StageMst.DataOffset.Present) != "-1")
            {
                GetItem(StageMst.Get(stageNo - 1, StageMst.DataOffset.Present));
                rewardWindow.Open();
            }

            // Coins are added and the save file is written only when at least one star was earned.
            // With no star, getcoin is shown as 0.
            SaveData.instance.data.coin += getcoin;
            SaveData.instance.Save();
            clearFlag = true;

            nextButtonLabel.text = LocalizationCustom.Get("t25", LocalizationCustom.LocalizeType.Normal);
        }
        else
        {
            getcoin = 0;
            nextButtonLabel.text = LocalizationCustom.Get("t27", LocalizationCustom.LocalizeType.Normal);
        }
        getCoinLabel.text = getcoin.ToString();

        getScoreLabel.text = score.ToString();
        resutlWindow.Open();

        //広告表示
        interstitial.ShowAd();
    }

    /// <summary>
    /// Each code raises the owned count at its number minus one; for example, "C8" increments
    /// pt_Curve[7] and "D10" increments pt_Color[9]. An unknown code changes nothing.
    /// </summary>
    private void GetItem(string str)
    {
        if(str == "C4")
        {
            clear_Reward_Icon.spriteName = "curve_4";
            SaveData.instance.data.pt_Curve[3]++;
        }
        else if (str == "C8")
        {
            clear_Reward_Icon.spriteName = "curve_8";
            SaveData.instance.data.pt_Curve[7]++;
        }
        else if (str == "D7")
        {
            clear_Reward_Icon.spriteName = "color_7";
            SaveData.instance.data.pt_Color[6]++;
        }
        else if (str == "D9")
        {
            clear_Reward_Icon.spriteName = "color_9";
            SaveData.instance.data.pt_Color[8]++;
        }
        else if (str == "D10")
        {
            clear_Reward_Icon.spriteName = "color_10";
            SaveData.instance.data.pt_Color[9]++;
        }
    }
    //コンティニュー用ウインドウ
    public MessageWindow continueWindow;
    /// <summary>
    /// Keeps the score passed to ContinueWindow so that GameEnd, called when the player declines,
    /// can show the result for it.
    /// </summary>
    private int finalScore = 0;
    /// <summary>
    /// Only one continue is offered. After one has been bought, the result uses the score after the
    /// extra frame.
    /// </summary>
    public void ContinueWindow(int score)
    {
        if(continuecount >0)
        {
            GameResult(score);
            return;
        }
        finalScore = score;
        // A score that already reaches star3 cannot earn more stars, so the result is shown
        // without offering a continue.
        if (finalScore >= star3)
        {
            //スコアの条件がコンティニューを越えた場合
            GameResult(finalScore);
            return;
        }
        else
        {
            continueWindow.Open();
        }
    }
    public void GameEnd()
    {
        // Uses the stored finalScore, which stays 0 if ContinueWindow has not run.
        GameResult(finalScore);
    }
    public void Continue()
    {
        // If the player has enough diamonds, the price is taken, one continue is counted, an extra
        // frame is started and the data is saved. Otherwise the continue window stays open and
        // diamondManager.OpenOrConnect runs.
        if(SaveData.instance.data.diamond >= ConstantData.continue_Price)
        {
            SaveData.instance.data.diamond -= ConstantData.continue_Price;
            continueWindow.Close();
            continuecount++;
            scoreManagerRef.Continue(); //ギミックの影響を受けるためスコア処理で色々行う
            restandAllPins(); // the extra frame starts with all ten pins

            // The balance before purchase is rebuilt by adding the price back to the new balance.
            new JsonController<BowlingJson.LoginJson>(URL.InsertLogDiamond, null, null
            , "generate_id", MainManager.User.GenerateId, "itemtype", 1, "befor_diamond", SaveData.instance.data.diamond + ConstantData.continue_Price, "after_diamond", SaveData.instance.data.diamond
                ,"use", ConstantData.continue_Price);

            SaveData.instance.Save();
        } else
        {
            diamondManager.OpenOrConnect();
        }
    }
    #endregion
    private void PlusCurve()
    {
        // The curve number wraps within 1–9: 9 + 1 becomes 1. With linenum 3 the texture then
        // loaded is "curveline_1_3".
        curvenum++;
        if (curvenum > 9)
        {
            curvenum = 1;
        }
        curveMaterial.mainTexture = Resources.Load("curveline_" + curvenum + "_" + linenum) as Texture2D;
        curvenumText.text = curvenum.ToString();
    }
    private void MinusCurve()
    {
        // Going below 1 wraps to 9.
        curvenum--;
        if (curvenum <= 0)
        {
            curvenum = 9;
        }
        curveMaterial.mainTexture = Resources.Load("curveline_" + curvenum + "_" + linenum) as Texture2D;
        curvenumText.text = curvenum.ToString();
    }
    private void PlusLine()
    {
        // The line number wraps within 1–6, both up and down.
        linenum++;
        if (linenum > 6)
        {
            linenum = 1;
        }
        curveMaterial.mainTexture = Resources.Load("curveline_" + curvenum + "_" + linenum) as Texture2D;
        linenumText.text = linenum.ToString();
    }
    private void MinusLine()
    {
        linenum--;
        if (linenum <= 0)
        {
            linenum = 6;
        }
        curveMaterial.mainTexture = Resources.Load("curveline_" + curvenum + "_" + linenum) as Texture2D;
        linenumText.text = linenum.ToString();
    }
    private int weightNum = 1;
    public UILabel wegihttext;
    private void PlusWeight()
    {
        // The weight number wraps within 1–8, and the ball's Rigidbody mass is updated at once.
        weightNum++;
        if (weightNum > 8)
        {
            weightNum = 1;
        }
        SetWeight(aBall.GetComponent<Rigidbody>());
        wegihttext.text = weightNum.ToString();
    }
    private void MinusWeight()
    {
        weightNum--;
        if (weightNum <= 0)
        {
            weightNum = 8;
        }
        SetWeight(aBall.GetComponent<Rigidbody>());
        wegihttext.text = weightNum.ToString();
    }
    /// <summary>
    /// A weight number outside 1–8 leaves the starting value of 10.5 in place.
    /// </summary>
    private void SetWeight(Rigidbody rigidbody)
    {
        /*
        1、10.5kg
    2位、11.0kg
    3位、11.4kg
    4、11.9kg
    5、12.3kg
    6位、12.8kg
    7、13.2kg
    8、13.7kg
    */
        float weight = 10.5f;
        switch (weightNum)
        {
            case 1:
                weight = 10.5f;
                break;
            case 2:
                weight = 11.0f;
                break;
            case 3:
                weight = 11.4f;
                break;
            case 4:
                weight = 11.9f;
                break;
            case 5:
                weight = 12.3f;
                break;
            case 6:
                weight = 12.8f;
                break;
            case 7:
                weight = 13.2f;
                break;
            case 8:
                weight = 13.7f;
                break;
        }
       rigidbody.mass = weight;

    }

    public UILabel curvenumText;

    public UIInput num;

    public UILabel linenumText;
    /// <summary>
    /// Public and sent in both logs. InitBall sets both from the saved ball.
    /// </summary>
    public int curvenum = 1;
    public int linenum = 1;

    /// <summary>
    /// 選択しているボールのデータを使用する
    /// </summary>
    private void InitBall()
    {
      
        //重さ
        weightNum = SaveData.instance.data.ballSet[SaveData.instance.data.selectBall - 1][2];
        SetWeight(aBall.GetComponent<Rigidbody>());
        linenum = SaveData.instance.data.ballSet[SaveData.instance.data.selectBall - 1][1];
        curvenum = SaveData.instance.data.ballSet[SaveData.instance.data.selectBall - 1][0];
        curveMaterial.mainTexture = Resources.Load("curveline_" + curvenum + "_" + linenum) as Texture2D;
        //色
        string str = "ball_texture" + SaveData.instance.data.ballSet[SaveData.instance.data.selectBall - 1][3];
        Texture2D texture= Resources.Load(str) as Texture2D;
        aBall.GetComponent<Renderer>().material.mainTexture = texture;
    }

    public UIInput stageNoInput;
    public Material curveMaterial;
   
    private bool zoomOutCameraflag = false;
    public void CameraChange ()
	{
        // The flag flips on each call. true shows the zoom-out camera with the "bt_camera" icon,
        // and false shows the zoom-in camera with "bt_camera_2".
        zoomOutCameraflag = !zoomOutCameraflag;
        if (zoomOutCameraflag)
        {
            zoomOutCamera.gameObject.SetActive(true);
            zoomInCamera.gameObject.SetActive(false);
            cameraIcon.spriteName = "bt_camera";
        }
        else
        {
            zoomOutCamera.gameObject.SetActive(false);
            zoomInCamera.gameObject.SetActive(true);
            cameraIcon.spriteName = "bt_camera_2";
        }
	}
    //戻る
    public void BackTitle()
    {
        // The quit log sends star 0 and the current score in both the score and leaving fields,
        // then StageSelect is loaded.
        new JsonController<BowlingJson.LoginJson>(
                URL.InsertLogStage,
            null
            , null
            , "generate_id", MainManager.User.GenerateId,
            "stage_no", stageNo,
            "score", scoreManagerRef.GetCurrentScore(),
            "star", 0,
            "continue_count", continuecount,
            "reward", reward,
            "time", (int)playtime,
            "weight_num", weightNum,
            "curve_num", curvenum,
            "leaving", scoreManagerRef.GetCurrentScore(),
            "line_num", linenum,
            "gutter", gutterCount,
            "strike", strikeCount
                );
        SceneManager2.instance.Load("StageSelect");
    }
    public void BallThrow()
    {
        // Forces the zoom-in camera and hides the camera, reward and menu buttons during the roll.
        // ResetBall shows them again afterwards.
        zoomOutCameraflag = false;
        zoomOutCamera.gameObject.SetActive(false);
        zoomInCamera.gameObject.SetActive(true);
        cameraButton.SetActive(false);
        rewardButton.SetActive(false);
        menuButton.SetActive(false);
    }
    public void Next()
    {
        //クリアしていたら
        if (clearFlag)
        {
            // stageNo is static, so the new value survives the scene reload below.
            stageNo++;
        }
        
        // Going past the last stage caps stageNo, sets finalStageFlag and returns to StageSelect.
        // Otherwise the active scene reloads and Start builds the next stage.
        if (stageNo > StageData.stageTotal)
        {
            stageNo = StageData.stageTotal;
            StageSelectManager.finalStageFlag = true;
            SceneManager2.instance.Load("StageSelect");
        }
        else
        {
           
            SceneManager2.instance.Load(SceneManager.GetActiveScene (). name);

        }
    }

    /// <summary>
    /// もう一回ボールを投げるためのウインドウを表示
    /// </summary>
    public void OpenVideoWindow()
    {
        videoRewardWindow.Open();
    }

    public void ShowVideo()
    {
        // BackScore is passed as the callback that MainManager.ShowVideo runs.
        MainManager.instance.ShowVideo(BackScore);
    }

	/// <summary>
	/// Undoes the last roll: the reward button is hidden, the reward use is counted, the pin setter
	/// plays, all pins restand 1.6 s later and the score manager rolls back. strikeCount goes down
	/// by one but never below 0.
	/// </summary>
	public void BackScore ()
	{
        rewardButton.SetActive(false);
		reward++;
		AnimatePinSetter();
        Invoke("ResetPins", 1.6f);
		scoreManagerRef.BackScore ();
        strikeCount--;
        if(strikeCount <= 0)
        {
            strikeCount = 0;
        }
    }
    public void ResetPins()
    {
        // Called by name through Invoke from BackScore.
        restandAllPins();
    }
}
