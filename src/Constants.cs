/// <summary>
/// Defaults of the 10-frame game. A lane id is a 32-character prefix followed by the lane's name.
/// </summary>
public class Constants {

	public const int BALL_INDEX_DEFAULT = 1;

	public const string LANE_ID_DEFAULT = "com.example.bowling.lane.select.lane_100";
}
