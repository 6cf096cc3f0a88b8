/// <summary>
/// One frame's balls, kept by both score managers.
/// </summary>
public class GameFrame {

	public int firstThrow;
	public int secondThrow;
	public int bonusThrow;
	public int totalScore;

	public bool doneFirstThrow;
	public bool doneSecondThrow;
	public bool doneBonusThrow;
	public bool frameDone;

	public void Init()
	{
		firstThrow = 0;
		secondThrow = 0;
		bonusThrow = 0;
		totalScore = 0;
		doneFirstThrow = false;
		doneSecondThrow = false;
		doneBonusThrow = false;
		frameDone = false;
	}
}
