using UnityEngine;

/// <summary>
/// The score cell of one frame on the board: labels[0..2] hold the balls, labels[3] the running total.
/// </summary>
public class FrameScore : MonoBehaviour {

	public UILabel[] labels;

	/// <summary>
	/// Rows 1-3 are balls, where 10 is the strike mark and 11 the spare mark; row 4 is the total.
	/// </summary>
	public void SetNumber(int row, int msg)
	{
		string text = msg.ToString();
		if (row < 4 && msg == 10) {
			text = "X";
		} else if (row < 4 && msg == 11) {
			text = "/";
		}
		labels[row - 1].text = text;
	}

	public void Reset()
	{
		for (int i = 0; i < labels.Length; i++) {
			labels[i].text = "";
		}
	}
}
