using UnityEngine;
using System.Collections;

// used for the big gui score display during the game.
public class PlayerOperation_ScoreManagerScript : MonoBehaviour
{

	/// <summary>
	/// Always 10 once Init has run; gameFrames then holds 11 entries, index 0..10, and frame n
	/// lives at index n-1.
	/// </summary>
	int numberOfFrames;
	ArrayList gameFrames;
	int currentFrame;
	int currentBowl;
	GameFrame refGameFrame;
	
	public bool gameFinished;
	
	public string myName;

	bool hadBonusThrow;
	
	GameControllerScript gameControl;

	int finalScore;
	int onGUIFlag;
	
	int consecutiveStrikeCount;
	
	/// <summary>
	/// Score cache for the scoreboard: entry i says frame arr_score_x[i], slot arr_score_y[i] (1-3
	/// balls, 4 running total) shows arr_score_msg[i]. 35 entries fits the at most 21 ball marks
	/// plus 10 totals one tally writes.
	/// </summary>
	int[] arr_score_x = new int[35];
	int[] arr_score_y = new int[35];
	int[] arr_score_msg = new int[35];

	int lastThrownFrame;
	int lastThrownBowl;

	
	bool isThisPlayerTurn;
	public bool currentFrameFinished;
	
	
	string thisPlayerName;
	int thisPlayerNumber;
	int gamePlayerCount;
	
	
	public string otherPlayerName;
	public int otherPlayerFinalScore;
	
	public System.Collections.Generic.List<FrameScore> frameScoreList;

	public void setIsThisPlayerTurn(bool tag)
	{
		isThisPlayerTurn = tag;
	}

	public void setPlayerNameNumberCount(string name,int no,int count)
	{
		thisPlayerName = name;
		thisPlayerNumber = no;
		gamePlayerCount = count;
	}

	/// <summary>
	/// Must run before reInitialize, DoneBowl or UpdateScoreTally, since those index into
	/// gameFrames without a null check.
	/// </summary>
	public void Init()
	{
		numberOfFrames = 10;
		currentFrame = 1; // first frame is 1
		gameFrames = new ArrayList();
		currentBowl = 1; // first ball
		hadBonusThrow = false;
		gameFinished = false;
		onGUIFlag = 1;
		consecutiveStrikeCount = 0;
		lastThrownFrame = 1;
		lastThrownBowl = 1;
		
		// The loop runs numberOfFrames + 1 times, so one spare frame is built past frame 10.
		for( int i = 0; i <= numberOfFrames; i ++ )
		{	
			refGameFrame = new GameFrame();
			gameFrames.Add( refGameFrame );
			refGameFrame.Init();
		}
		
		finalScore = 0;

		isThisPlayerTurn = false;
		
		currentFrameFinished = false;

	}

	/// <summary>
	/// Reuses the frames built by Init, so Init must have run first.
	/// </summary>
	public void reInitialize()
	{
		currentFrame = 1; // first frame is 1
		currentBowl = 1; // first ball
		hadBonusThrow = false;
		gameFinished = false;
		onGUIFlag = 1;
		consecutiveStrikeCount = 0;
		lastThrownFrame = 1;
		lastThrownBowl = 1;
		
		for( int i = 0; i <= numberOfFrames; i ++ )
		{	
			refGameFrame = (GameFrame)gameFrames[i];
			refGameFrame.Init();
		}
		for (int i = 0; i < frameScoreList.Count; i++)
		{
			frameScoreList[i].Reset();
		}
		
		finalScore = 0;
		
		isThisPlayerTurn = false;
		
		currentFrameFinished = false;

		firstFlag = false;
	}



	bool firstFlag;
	int currentScoreElement;
	/// <summary>
	/// The score cache is only pushed to frameScoreList on every second Update of this player's
	/// turn; onGUIFlag alternates 1 and 2.
	/// </summary>
	void Update()
	{
		if( isThisPlayerTurn == false ) return;
		
		// have to do this twice :p	
		if( onGUIFlag % 2 != 0 ) // first
		{
			onGUIFlag += 1;
		}
		else if( onGUIFlag % 2 == 0 ) // second
		{
			onGUIFlag = 1;	
			for( int i = 0; i < currentScoreElement; i ++ )
			{
				// arr_score_x holds a 1-based frame number, so frameScoreList needs at least 10
				// entries.
				frameScoreList[ arr_score_x[i] - 1 ].SetNumber( arr_score_y[i], arr_score_msg[i] );
			}
		}

		if( gameFinished )
		{
			// firstFlag is cleared by reInitialize, so GameResult is reported once per game.
			if( firstFlag == false )
			{
				firstFlag = true;
				gameControl.GameResult(finalScore);
			}
		}
	}



	public void SetGameController( GameControllerScript theControl )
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
		

	/// <summary>
	/// Records one ball and moves currentFrame/currentBowl on, then tells the controller whether to
	/// reset the pins (true) or keep the standing ones (false). lastThrown* are taken before any
	/// advance, so they name the ball just bowled.
	/// </summary>
	public void DoneBowl( int pinCount )
	{
		lastThrownFrame = currentFrame;
		lastThrownBowl = currentBowl;
		
		// Balls after frame 10 has closed are ignored apart from the lastThrown bookkeeping.
		if( currentFrame > numberOfFrames ) return;
		        
		refGameFrame = (GameFrame)gameFrames[currentFrame - 1];
        
		if( currentBowl == 1 ) refGameFrame.doneFirstThrow = true;
		if( currentBowl == 2 ) refGameFrame.doneSecondThrow = true;
		
		if( currentFrame == numberOfFrames && currentBowl > 2 ) 
			refGameFrame.doneBonusThrow = true;
			
		
		// This sum uses the throws before this ball is stored, so it lags by one ball.
		refGameFrame.totalScore = refGameFrame.firstThrow + refGameFrame.secondThrow;
			
		// first ball scoring
		if( currentBowl == 1 ) {
			// 1st ball recorded
			refGameFrame.firstThrow = pinCount;
			currentBowl += 1;
			
			// dint make strike.get another ball for same frame
			if( pinCount < 10 ) {
				gameControl.doBallThrow( false );
			}
			else { // strike detected
				// normal frames ( 1 to  9 )
				if( currentFrame < numberOfFrames ) 
				{
					// move to next frame and use up first ball of next frame
					refGameFrame.frameDone = true;
					currentFrame += 1;
					
					currentFrameFinished = true;
					
					currentBowl = 1; // first ball in new frame
					gameControl.doBallThrow( true );					
				}
				else { // current frame == 10, when user scores a strike in 10 th frame
					// A strike on the first ball of frame 10 stays on currentBowl 2 and gets fresh
					// pins.
					hadBonusThrow = true;
					gameControl.doBallThrow( true );
				}
			}

			return;
		}
		
		// second ball scoring
		if( currentBowl == 2 ) {
			// 2nd ball recorded
			refGameFrame.secondThrow = pinCount;
			
			// normal frames ( 1 to  9 )
			if( currentFrame < numberOfFrames ) 
			{
				// move to next frame and use up first ball of next frame
				refGameFrame.frameDone = true;
				currentFrame += 1;
				
				currentFrameFinished = true;
				
				currentBowl = 1; // first ball in new frame
				gameControl.doBallThrow( true );					
			}
			else { // current frame == 10
				// see if a bonus is selected
				
				if( (refGameFrame.firstThrow + refGameFrame.secondThrow ) >= 10 ) {
					// bonus grnted for spare during 10 th frame
					currentBowl += 1;
					hadBonusThrow = true;
					
					// if user made a strike in first throw, then keep pins in their place.
					if( refGameFrame.firstThrow == 10 && refGameFrame.secondThrow < 10 )  
					{
						// Strike then a non-strike: the bonus ball goes at the pins left standing.
						gameControl.doBallThrow( false );
					}
					else
					{
						// spare made with first two throws.new set of pins
						if( refGameFrame.firstThrow == 10 && refGameFrame.secondThrow == 10 )
							gameControl.doBallThrow( true );
						else
							gameControl.doBallThrow( true );
					}
					return;
				}
				else {
					// bunuh, so end game
					gameControl.doBallThrow( false );
					// Open tenth frame: the game ends after two balls and no bonus ball.
					ThisPlayerGameEnds();
				}
			}

		}
		
		// bonus ball scoring
		if( currentBowl == 3 ) {
			// Only frame 10 has a third ball; in other frames currentBowl never reaches 3.
			if( currentFrame == numberOfFrames ) {
				refGameFrame.bonusThrow = pinCount;
				refGameFrame.frameDone = true;
				
				currentFrameFinished = true;
				
				gameControl.doBallThrow( true );

				ThisPlayerGameEnds();
			}
		}
		
	}
	
	void ThisPlayerGameEnds()
	{
		gameControl.CallBackOnPlayerGameEnd( thisPlayerNumber );
	}
	
	
	public int getGameFinalScore()
	{
		return finalScore;
	}
	
	

	
	/// <summary>
	/// Reuses the shared refGameFrame field, so after a call it points at frameNum, not at the
	/// frame being bowled.
	/// </summary>
	int GetScore( int frameNum, int bowlNum ) // frame number might differ from refGameFrame number, the gameframes are iterated over
	{
		int retValue = 0;
		// and we try to give an int
		refGameFrame = (GameFrame)gameFrames[frameNum - 1];

		if( bowlNum == 1 )
			retValue = refGameFrame.firstThrow;
		else if( bowlNum == 2 )
			retValue = refGameFrame.secondThrow;
		else if( bowlNum == 3 )
			retValue = refGameFrame.bonusThrow;
		
		return retValue;
	}
	
	int GetScoreString( int frameNum, int bowlNum ) // frame number might differ from refGameFrame number, the gameframes are iterated over
	{
		int retValue = 0;
		// and we try to give an int
		refGameFrame = (GameFrame)gameFrames[frameNum - 1];

		if( bowlNum == 1 )
			retValue = refGameFrame.firstThrow;
		else if( bowlNum == 2 )
			retValue = refGameFrame.secondThrow;
		else if( bowlNum == 3 )
			retValue = refGameFrame.bonusThrow;
		
		return retValue;
	}
	
	bool GetDidThrow( int frameNum, int bowlNum ) // frame number might differ from refGameFrame number, the gameframes are iterated over
	{
		refGameFrame = (GameFrame)gameFrames[frameNum - 1];
	
		bool retValue = false;
		if( bowlNum == 1 )
			retValue = refGameFrame.doneFirstThrow;
		else if( bowlNum == 2 )
			retValue = refGameFrame.doneSecondThrow;
		else if( bowlNum == 3 )
			retValue = refGameFrame.doneBonusThrow;
		
		return retValue;
	}
	
	
	
	
	/// <summary>
	/// Rebuilds the whole cache on each call: ball marks first, then running totals. Message 10
	/// draws a strike mark and 11 a spare mark.
	/// </summary>
	public void UpdateScoreTally()
	{
		currentScoreElement = 0;
		// updating the small scoreboard::
		for( int i = 1; i <= currentFrame; i ++  )
		{
			if( i == numberOfFrames ) // frame 10
			{
				if( GetDidThrow( i, 1 ) ) // at least 1st ball is done
				{
					if( GetScore( i, 1 ) == 10 ) // a strike
					{
						insertIntoScoreArrays( i, 1, 256, 64, 10 );
					}
					else
					{
						insertIntoScoreArrays( i, 1, 256, 64, GetScoreString( i, 1 ) );
					}
				}
				
				if( GetDidThrow( i, 2 ) ) // 2 nd ball done
				{
					if( GetScore( i, 1 ) < 10 && (GetScore( i, 1 ) + GetScore( i, 2 )) == 10 )
					{
						insertIntoScoreArrays( i, 2, 256, 64, 11 ); // special case, just to denote the spare char image is different
					}
					else if( hadBonusThrow == true && GetScore( i, 2 ) == 10 ) // not actually a strike, but user had a selected bonus throw, or the previous ball was x, and he has an x now:)
					{
						insertIntoScoreArrays( i, 2, 256, 64, 10 );
					}
					else
					{
						insertIntoScoreArrays( i, 2, 256, 64, GetScoreString( i, 2 ) );
					}
				}
				
				if( GetDidThrow( i, 3 ) )
				{
					if( GetScore( i, 1 ) == 10 && GetScore( i, 2 ) < 10 && (GetScore( i, 2 ) + GetScore( i, 3 )) == 10 )
					{
						insertIntoScoreArrays( i, 3, 256, 64, 11 );
					}
					else if( GetScore( i, 3 ) == 10 )
					{
						insertIntoScoreArrays( i, 3, 256, 64, 10 );
					}
					else
					{
						insertIntoScoreArrays( i, 3, 256, 64, GetScoreString( i, 3 ) );
					}
				}
				
				break;
			}
			 
			if( GetDidThrow( i, 1 ) ) // at least 1st ball is done
			{
				if( GetScore( i, 1 ) == 10 ) // a strike
				{
					insertIntoScoreArrays( i, 1, 256, 64, 10 );
					// A strike in frames 1-9 shows a single mark, so slot 2 is skipped.
					continue; // this is done so that the next ball will not be processed, purely a matter of display.
				}
				else
				{
					insertIntoScoreArrays( i, 1, 256, 64, GetScoreString( i, 1 ) );
				}
			}
			
			if( GetDidThrow( i, 2 ) ) // 2 nd ball done
			{
				if( (GetScore( i, 1 ) + GetScore( i, 2 )) == 10 ) // spare
				{
					insertIntoScoreArrays( i, 2, 256, 64, 11 ); // special case, just to denote the spare char image is different
				}
				else
				{
					insertIntoScoreArrays( i, 2, 256, 64, GetScoreString( i, 2 ) );
				}
			}
		}
		
		// updating the main score par::
		int totalScore = 0;
		for( int i = 1; i <= currentFrame; i ++  )
		{
			if( i == numberOfFrames ) // frame 10
			{
				if( GetDidThrow(i, 1) )
				{
					if( GetScore( i, 1 ) == 10 ) // a strike
					{// first throw a strike edge case
						if( GetDidThrow( i, 2 ) && GetDidThrow( i, 3 ) ) // 2nd and 3rd ball done
						{
							// Frame 10 adds its own three balls with no further bonus, e.g. X,X,X
							// gives 30.
							totalScore += ( GetScore( i, 1 ) + GetScore( i, 2 ) + GetScore( i, 3 ) );
							insertIntoScoreArrays( i, 4, 256, 64, totalScore );
							
							finalScore = totalScore;
						}
					}
					else if( GetDidThrow( i, 2 ) && (GetScore( i, 1 ) + GetScore( i, 2 )) == 10 )
					{// second ball a spare edge case
						if( GetDidThrow( i, 3 ) ) // 3rd ball done
						{
							totalScore += ( GetScore( i, 1 ) + GetScore( i, 2 ) + GetScore( i, 3 ) );
							insertIntoScoreArrays( i, 4, 256, 64, totalScore );
							
							finalScore = totalScore;
						}
					}
					else if( GetDidThrow( i, 2 ) )
					{// second throw in frame 10
						totalScore += ( GetScore( i, 1 ) + GetScore( i, 2 ) );
						insertIntoScoreArrays( i, 4, 256, 64, totalScore );
						
						finalScore = totalScore;
					}
					
				}
				break;
			}
			
			if( GetDidThrow( i, 1 ) && GetScore(i,1) == 10 )// striked in first ball
			{
				// Strike bonus, e.g. X then 3,4: 10+3+4 = 17. This waits until the next frame's
				// second ball is recorded.
				if( (i+1) <= currentFrame && GetDidThrow( i + 1, 2 ) ) // current frame finished and not the last frame
				{
					totalScore += ( 10 + GetScore( i + 1, 1) + GetScore( i + 1, 2) );
					insertIntoScoreArrays( i, 4, 256, 64, totalScore );
				}
				
				
				// double striked, get ahead by one step
				// meaning if current frame is a strike, and next frame is also a strike( and not the last frame), then receive points from next to next by two frames.
				// special case, we dont control the amount of frames played. so +2 may cause out of index exception.
				if( (i+1) <= currentFrame && GetDidThrow( i + 1, 1 ) && GetScore( i + 1, 1 ) == 10 && (i+2) <= currentFrame && GetDidThrow( i + 2, 1 ) )
				{
					// receive double strike score.
					totalScore += ( 20 + GetScore( i + 2, 1) );
					insertIntoScoreArrays( i, 4, 256, 64, totalScore );
				}
			}
			else if( GetDidThrow( i, 2 ) ) // user has atleast done the second ball. 
			{
				if( (GetScore( i, 1 ) + GetScore( i, 2 )) == 10 ) // but its a spare
				{
					// Spare bonus, e.g. 6,4 then 7 gives 10+7 = 17, added once the next first ball
					// is in.
					if( (i+1) <= currentFrame && GetDidThrow( i + 1, 1 ) )
					{
						totalScore += ( 10 + GetScore( i + 1, 1) );
						insertIntoScoreArrays( i, 4, 256, 64, totalScore );
					}
				}
				else // normal account
				{
					totalScore += ( GetScore( i, 1 ) + GetScore( i, 2) );
					insertIntoScoreArrays( i, 4, 256, 64, totalScore );
				}
			}
			
		}
	}
	
	
	
	// insert into the score cache, which is dumped in the next frame,-_-
	void insertIntoScoreArrays( int x, int y, float w, float h, int msg )
	{
		// No bounds check; more than 35 inserts in one tally would overflow the arrays.
		arr_score_x[ currentScoreElement ] = x;
		arr_score_y[ currentScoreElement ] = y;
		arr_score_msg[ currentScoreElement ] = msg;
	
		currentScoreElement += 1;
	}
}
