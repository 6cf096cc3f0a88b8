/// <summary>
/// The stage select screen's state that other scenes set; the screen itself is not in the files.
/// </summary>
public class StageSelectManager {

	public static int pageNo;

	public static bool finalStageFlag;
}
