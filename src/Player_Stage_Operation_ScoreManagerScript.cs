using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

/// <summary>
/// Holds one player's frames, throws and the scoreboard cell arrays. Frames are numbered from 1 and
/// stored at index frame - 1.
/// </summary>
public class Player_Stage_Operation_ScoreManagerScript : MonoBehaviour {

    //This class stores and controls all of the game state and logic
    private int numberOfFrames;
    private ArrayList gameFrames;
    private int currentFrame;
    private int currentBowl;

    private GameFrame refGameFrame; //useful for keeping a reference without generating garbage

    public bool gameFinished;

    public string myName;
    public GameObject scorebord;

    private bool hadBonusThrow = false;
    StageGameControllerScript gameControl;
    private int finalScore;
    private int onGUIFlag;
    private int consecutiveStrikeCount;
    private int lastThrownFrame;
    private int lastThrownBowl;

    //score positions
    private int[] arr_score_x = new int[35];
    private int[] arr_score_y = new int[35];
    private int[] arr_score_msg = new int[35];
    private int[] arr_score_msg_under = new int[10];

    bool isThisPlayerTurn; //Variable to signal whether this player's turn
    public bool currentFrameFinished;
    private string thisPlayerName;
    private int thisPlayerNumber; //Player number assigned to this player by the game controller
    private int gamePlayerCount; //Hom many players are in the game in total. Game controller assigns the number for a game session;
    public string otherPlayerName;
	public int otherPlayerFinalScore;

    public List<FrameScore> frameScoreList;
    private bool firstFlag;
    private int currentScoreElement;
    private int currentFrameElement;
    public void setIsThisPlayerTurn(bool tag)
    {
        isThisPlayerTurn = tag;
    }

    public void setPlayerNameNumberCount(string name, int no, int count)
    {
        thisPlayerName = name;
        thisPlayerNumber = no;
        gamePlayerCount = count;
    }


    public void Init()
    {
        //Setting up initial values
        numberOfFrames = 5;
        currentFrame = 1;

        //Initialize the arraylist
        gameFrames = new ArrayList();

        currentBowl = 1;
        hadBonusThrow = false;

        //Additional flags
        gameFinished = false;

        onGUIFlag = 1;

        consecutiveStrikeCount = 0;

        lastThrownFrame = 1;
        lastThrownBowl = 1;

        //Add a frame object for each frame in the game
        for (int i = 0; i <= numberOfFrames; i++)
        {
            // The loop runs from 0 to numberOfFrames inclusive, so 5 frames make 6 entries.
            refGameFrame = new GameFrame();
            gameFrames.Add(refGameFrame);
            refGameFrame.Init();
        }

        finalScore = 0;


        //Multiplayer variables
        isThisPlayerTurn = false;
        currentFrameFinished = false;
    }

    public void reInitialize()
    {
        currentFrame = 1;
        currentBowl = 1;
        hadBonusThrow = false;

        //Additional flags
        gameFinished = false;

        onGUIFlag = 1;

        consecutiveStrikeCount = 0;

        lastThrownFrame = 1;
        lastThrownBowl = 1;

        //Reset the frame object of each frame in the game
        for (int i = 0; i <= numberOfFrames; i++)
        {
            // numberOfFrames is not reset here, so frames added by Continue stay part of the game.
            refGameFrame = (GameFrame)gameFrames[i];
            refGameFrame.Init();
        }
        for(int i = 0; i < arr_score_msg_under.Length; i++)
        {
            arr_score_msg_under[i] = 0;
        }
        for (int i = 0; i < frameScoreList.Count; i++)
        {
            frameScoreList[i].Reset();
        }

        finalScore = 0;


        //Multiplayer variables
        isThisPlayerTurn = false;
        currentFrameFinished = false;
        firstFlag = false;
    }

    void Update()
    {
        if (!isThisPlayerTurn)
            return;
        // Alternates between two Update passes: an odd flag is only bumped, and an even one pushes
        // the arrays to frameScoreList and returns the flag to 1. The board therefore refreshes
        // every other frame.
        if (onGUIFlag % 2 != 0)
        {
            onGUIFlag++;
        }
        else if (onGUIFlag % 2 == 0)
        {
            for (int i = 0; i < currentScoreElement; i++)
            {
                // arr_score_x holds 1-based frame numbers.
                frameScoreList[arr_score_x[i] - 1].SetNumber(arr_score_y[i], arr_score_msg[i]);
            }
            for (int j = 0; j < frameScoreList.Count; j++)
            {
                // Row 4 is the running total shown under each frame.
                frameScoreList[j].SetNumber(4, arr_score_msg_under[j]);
            }
            onGUIFlag = 1;
        }
        // firstFlag makes ContinueWindow open once per finish; Continue and reInitialize clear it.
        if (gameFinished == true && firstFlag == false)
        {
            firstFlag = true;
            gameControl.ContinueWindow(finalScore);
        }
    }

    public void SetGameController(StageGameControllerScript theControl)
    {
        gameControl = theControl;
    }

    public int GetLastThrownFrameNo()
    {
        return lastThrownFrame;
    }

    public int GetLastThrownBowlNo()
    {
        return lastThrownBowl;
    }

    public void DoneBowl(int pinCount)
    {
        // Recorded before the range check, so the getters report even a throw that is ignored.
        lastThrownFrame = currentFrame;
        lastThrownBowl = currentBowl;

        if (currentFrame > numberOfFrames)
            return;

        refGameFrame = (GameFrame)gameFrames[currentFrame - 1];

        if (currentBowl == 1)
            refGameFrame.doneFirstThrow = true;
        if (currentBowl == 2)
            refGameFrame.doneSecondThrow = true;

        if (currentFrame == numberOfFrames && currentBowl > 2)
            refGameFrame.doneBonusThrow = true;

        refGameFrame.totalScore = refGameFrame.firstThrow + refGameFrame.secondThrow;

        //Now we have to determine what game state we are in
        switch (currentBowl)
        {
            //In a normal state, where this is the first bowl for this player
            case 1:

                refGameFrame.firstThrow = pinCount;

                currentBowl++;

                if (pinCount < 10)
                {
                    gameControl.doBallThrow(false);
                }
                else
                {
                    //Strike rule - except for last frame
                    if (currentFrame < numberOfFrames)
                    {
                        // A strike before the last frame ends the frame at once. In the last frame
                        // currentBowl is already 2, so the player keeps throwing.
                        refGameFrame.frameDone = true;

                        //Automatically go to next frame
                        currentFrame++;
                        currentFrameFinished = true;
                        currentBowl = 1;

                        gameControl.doBallThrow(true);
                    }
                    else
                    {
                        //In last frame - bowler gets a strike, means another throw!
                        hadBonusThrow = true;

                        gameControl.doBallThrow(true);
                    }
                }
                break;
            //2nd throw (could be 3rd throw in case of last frame)
            case 2:

                refGameFrame.secondThrow = pinCount;

                if (currentFrame < numberOfFrames)
                {
                    refGameFrame.frameDone = true;

                    //Advance game state
                    currentFrame++;
                    currentFrameFinished = true;
                    currentBowl = 1;

                    gameControl.doBallThrow(true);
                }
                else
                {
                    //For last frame, check for spare
                    if ((refGameFrame.firstThrow + refGameFrame.secondThrow) >= 10)
                    {
                        //In last frame - bowler gets a spare, means another throw!
                        currentBowl++;
                        // The sum test also passes after a first-ball strike. For example, a
                        // strike then a 3 gives 13 and still earns the third ball.
                        hadBonusThrow = true;

                        if (refGameFrame.firstThrow == 10 && refGameFrame.secondThrow < 10)
                        {
                            //Clear only the pins
							gameControl.doBallThrow(false);
						}
						else if (refGameFrame.firstThrow == 10 && refGameFrame.secondThrow == 10)
						{
							gameControl.doBallThrow(true);
						}
						else
						{
							gameControl.doBallThrow(true);
						}
                    }
                    else
                    {
                        //Game over..show frames
                        gameControl.doBallThrow(false);
                        ThisPlayerGameEnds();
                    }
                }
                break;
            //Third bowl (so this is last frame.. need to re-setup the pins again!)
            case 3:
                // currentBowl only reaches 3 in the last frame, through the spare/strike path of
                // case 2.
                if (currentFrame == numberOfFrames)
                {
                    refGameFrame.bonusThrow = pinCount;

                    // currentFrame is not advanced, so it stays on the last frame, which Continue
                    // relies on.
                    refGameFrame.frameDone = true;
                    currentFrameFinished = true;

                    gameControl.doBallThrow(true);
					ThisPlayerGameEnds ();
                }
                break;
        }

    }

	private void ThisPlayerGameEnds()
	{
		//Inform Game Controller
		gameControl.CallBackOnPlayerGameEnd(thisPlayerNumber);
	}

    public int getGameFinalScore()
    {
        return finalScore;
    }

    //Gets the score based on frameNum and bowlNum
    private int GetScore(int frameNum, int bowlNum)
    {
        // Bowl 3 is the bonus ball. Any other bowl number gives 0.
        int retVal = 0;

        refGameFrame = (GameFrame)gameFrames[frameNum - 1];

        if (bowlNum == 1)
            retVal = refGameFrame.firstThrow;
        else if (bowlNum == 2)
            retVal = refGameFrame.secondThrow;
        else if (bowlNum == 3)
            retVal = refGameFrame.bonusThrow;

        return retVal;
    }

    private int GetScoreString(int frameNum, int bowlNum)
    {
        int retVal = 0;

        refGameFrame = (GameFrame)gameFrames[frameNum - 1];

        if (bowlNum == 1)
            retVal = refGameFrame.firstThrow;
        else if (bowlNum == 2)
            retVal = refGameFrame.secondThrow;
        else if (bowlNum == 3)
            retVal = refGameFrame.bonusThrow;
        return retVal;
    }


    private bool GetDidThrow(int frameNum, int bowlNum)
    {
        refGameFrame = (GameFrame)gameFrames[frameNum - 1];

        bool retVal = false;

        if (bowlNum == 1)
            retVal = refGameFrame.doneFirstThrow;
        else if (bowlNum == 2)
            retVal = refGameFrame.doneSecondThrow;
        else if (bowlNum == 3)
            retVal = refGameFrame.doneBonusThrow;

        return retVal;
    }

 
    public void UpdateScoreTally()
    {
        //The score on the first row

        currentScoreElement = 0;
        currentFrameElement = 0;

        // First row: one cell per ball actually thrown. A ten-pin ball is sent as 10 and a spare
        // as 11, and other values are pin counts.
        for (int i = 1; i <= currentFrame; i++)
        {
            //We don't want to print the cell value if there are no throws for this cell!

            //This is the main score column

            //Last frame has some special calculation logic
            if (i == numberOfFrames || GetDidThrow(i, 3))
            {
                //This is first throw. Only updates this when first throw is actually thrown.
                //Gutter and pin counts are updated through here
                if (GetDidThrow(i, 1))
                {
                    if (GetScore(i, 1) == 10)
                        insertIntoScoreArrays(i, 1, 256, 64, 10);
                    else
                        insertIntoScoreArrays(i, 1, 256, 64, GetScoreString(i, 1));
                }

                if (GetDidThrow(i, 2))
                {
                    if (GetScore(i, 1) < 10 && GetScore(i, 1) + GetScore(i, 2) == 10)
                        insertIntoScoreArrays(i, 2, 256, 64, 11);
                    else
                    {
                        // In the last frame, a second-ball 10 that is not a spare is shown as 10
                        // only once a bonus throw was earned.
                        if (hadBonusThrow && GetScore(i, 2) == 10)
                            insertIntoScoreArrays(i, 2, 256, 64, 10);
                        else
                            insertIntoScoreArrays(i, 2, 256, 64, GetScoreString(i, 2));
                    }
                }

                if (GetDidThrow(i, 3))
                {
                    if (GetScore(i, 1) == 10 && GetScore(i, 2) < 10 && GetScore(i, 2) + GetScore(i, 3) == 10)
                        insertIntoScoreArrays(i, 3, 256, 64, 11);
                    else if (GetScore(i, 3) == 10)
                        insertIntoScoreArrays(i, 3, 256, 64, 10);
                    else
                        insertIntoScoreArrays(i, 3, 256, 64, GetScoreString(i, 3));
                }



                continue;
            }
            else
            {
                if (GetDidThrow(i, 1))
                {
                    if (GetScore(i, 1) == 10)
                    {
                        insertIntoScoreArrays(i, 1, 256, 64, 10);
                        // After a strike the second cell of the frame is left empty.
                        continue;
                    }
                    else
                        insertIntoScoreArrays(i, 1, 256, 64, GetScoreString(i, 1));
                }

                if (GetDidThrow(i, 2))
                {
                    // A spare is sent as 11 even when the second ball knocked 10 alone, for
                    // example 0 then 10.
                    if (GetScore(i, 1) + GetScore(i, 2) == 10)
                        insertIntoScoreArrays(i, 2, 256, 64, 11);
                    else
                        insertIntoScoreArrays(i, 2, 256, 64, GetScoreString(i, 2));
                }
            }
        }











        //Now the score on the second row
        //Current answer
        int currentAnswer = 0;

        // Second row: a frame's total is written only once its bonus balls are known. A pending
        // strike or spare writes nothing yet.
        for (int i = 1; i <= currentFrame; i++)
        {
            //We don't want to print the cell value if there are no throws for this cell!

            //This is the main score column

            //Last frame has some special calculation logic
            if (i == numberOfFrames || GetDidThrow(i, 3))
            {
                if (GetDidThrow(i, 1))
                {
                    if (GetScore(i, 1) == 10)
                    {
                        //As long as you did spare and strike (in the last 2 frames), you are safe
                        if (GetDidThrow(i, 2) && GetDidThrow(i, 3))
                        {
                            // The last frame earns no further bonus; its balls are simply summed
                            // and the result becomes the final score.
                            currentAnswer = currentAnswer + GetScore(i, 1) + GetScore(i, 2) + GetScore(i, 3);

                            insertIntoScoreArrays(i, 4, 256, 64, currentAnswer);

                            finalScore = currentAnswer;
                        }
                        //else, don't show any score at all.
                    }
                    else if ((GetDidThrow(i, 2)) && (GetScore(i, 1) + GetScore(i, 2) == 10))
                    {
                        if (GetDidThrow(i, 3))
                        {
                            currentAnswer = currentAnswer + GetScore(i, 1) + GetScore(i, 2) + GetScore(i, 3);

                            insertIntoScoreArrays(i, 4, 256, 64, currentAnswer);

                            finalScore = currentAnswer;
                        }
                        //else, don't show any score at all.
                    }
                    else
                    {
                        //NO spare or strike! We just compute the score afterward
                        if (GetDidThrow(i, 2))
                        {
                            currentAnswer = currentAnswer + GetScore(i, 1) + GetScore(i, 2);

                            insertIntoScoreArrays(i, 4, 256, 64, currentAnswer);

                            finalScore = currentAnswer;
                        }
                        //else, don't show any score at all.

                    }
                }

                continue;
            }
            else
            {
                //Determing the score for the normal case
                if (GetDidThrow(i, 1) && GetScore(i, 1) == 10)
                {
                    //Look for more frames then because this is a strike
                    //Check if the next frame has any balls
                    if ((i + 1 <= currentFrame) && GetDidThrow(i + 1, 2))
                    {
                        // Strike followed by a two-ball frame: 10 plus both balls, so X then 3 and
                        // 4 adds 17.
                        currentAnswer = currentAnswer + 10 + GetScore(i + 1, 1) + GetScore(i + 1, 2);
                        insertIntoScoreArrays(i, 4, 256, 64, currentAnswer);
                    }
                    // Double strike: 10 + 10 plus the first ball two frames on, so X, X, 7 adds
                    // 27.
                    else if ((i + 1 <= currentFrame) && GetDidThrow(i + 1, 1) && (GetScore(i + 1, 1) == 10))
                    {
                        //Double strike
                        if (i + 2 <= currentFrame)
                        {
                            if (GetDidThrow(i + 2, 1))
                            {
                                currentAnswer = currentAnswer + 20 + GetScore(i + 2, 1);
                                insertIntoScoreArrays(i, 4, 256, 64, currentAnswer);
                            }
                        }
                    }
                }
                else if (GetDidThrow(i, 2))
                {
                    if (GetScore(i, 1) + GetScore(i, 2) == 10)
                    {
                        if ((i + 1 <= currentFrame) && GetDidThrow(i + 1, 1))
                        {
                            // Spare: 10 plus the next first ball, so 6 and 4 then 5 adds 15.
                            currentAnswer = currentAnswer + 10 + GetScore(i + 1, 1);

                            insertIntoScoreArrays(i, 4, 256, 64, currentAnswer);
                        }
                    }
                    else
                    {
                        currentAnswer = currentAnswer + GetScore(i, 1) + GetScore(i, 2);

                        insertIntoScoreArrays(i, 4, 256, 64, currentAnswer);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rows 1 to 3 go to the throw-cell arrays and row 4 to the running totals. Both counters
    /// restart at 0 in UpdateScoreTally.
    /// </summary>
    private void insertIntoScoreArrays(int x, int y, float w, float h, int msg)
    {
        if (y != 4) //def score
        {
            arr_score_x[currentScoreElement] = x;
            arr_score_y[currentScoreElement] = y;
            arr_score_msg[currentScoreElement] = msg;
            currentScoreElement++;
        }
        else //under score
        {
            arr_score_msg_under[currentFrameElement] = msg;
            //insert the msg in the under score.
            currentFrameElement++;
        }
    }   

    public int GetCurrentScore()
    {
        if (currentFrameElement <= 0)
        {
            return 0;
        }
        // The most recent running total written, or 0 before any frame has one.
        return arr_score_msg_under[currentFrameElement - 1];
    }

    public int GetCurrentFrame()
    {
        return currentFrame;
    }

    /// <summary>
    /// Adds one frame past the current end. This works because the last frame's third ball leaves
    /// currentFrame on the last frame.
    /// </summary>
    public void Continue()
    {
        numberOfFrames++;
        currentFrame++;
        refGameFrame = new GameFrame();
        refGameFrame.Init();
        gameFrames.Add(refGameFrame);

        // Moves the scoreboard 65 units left for each added frame.
        scorebord.transform.localPosition = new Vector3(scorebord.transform.localPosition.x - 65, 0, 0);

        currentBowl = 1;
        gameFinished = false;
        firstFlag = false;
        UpdateScoreTally();
    }

    //delete the last element in the arrays.
    public void BackScore()
    {
        // Undoes according to currentBowl. Rather than removing single entries, it zeroes every
        // display array and frame view and rebuilds them from the frame data, since
        // UpdateScoreTally only writes cells that have throws.
        GameFrame gameFrame;
        if(currentBowl == 3)
        {
            currentBowl = 1;
            gameFrame = (GameFrame)gameFrames[currentFrame - 1];
            gameFrame.secondThrow = 0;
            gameFrame.doneSecondThrow = false;

            currentScoreElement--;

            gameFrame.firstThrow = 0;
            gameFrame.doneFirstThrow = false;

            currentScoreElement--;

            gameFrame.bonusThrow = 0;
            gameFrame.doneBonusThrow = false;
        }
        else if(currentBowl == 2)
        {
            currentBowl = 1;
            gameFrame = (GameFrame)gameFrames[currentFrame - 1];
            gameFrame.firstThrow = 0;
            gameFrame.doneFirstThrow = false;
            currentScoreElement--;
            gameFrame.secondThrow = 0;
            gameFrame.doneSecondThrow = false;
        }
        else if(currentBowl == 1 && currentFrame > 1)
        {
            currentBowl = 1;
            // At bowl 1 the current frame has no throws, so it steps back and clears the previous
            // frame entirely.
            currentFrame--;
            gameFrame = (GameFrame)gameFrames[currentFrame -1];
            gameFrame.secondThrow = 0;
            gameFrame.firstThrow = 0;
            gameFrame.bonusThrow = 0;
            gameFrame.doneBonusThrow = false;
            gameFrame.doneSecondThrow = false;
            gameFrame.doneFirstThrow = false;



        }
        //def score arrays - a lot of space
        for (int i = 0; i < arr_score_x.Length; i++)
        {
            arr_score_x[i] = 0;
        }
        for(int i = 0; i < arr_score_y.Length; i++)
        {
            arr_score_y[i] = 0;
        }
        for(int i =0; i < arr_score_msg.Length; i++)
        {
            arr_score_msg[i] = 0;
        }
        //undef score array
        for(int i = 0; i < arr_score_msg_under.Length; i++)
        {
            arr_score_msg_under[i] = 0;
        }
        for (int i = 0; i < frameScoreList.Count; i++)
        {
            frameScoreList[i].Reset();
        }
        UpdateScoreTally();

        
    }

}
