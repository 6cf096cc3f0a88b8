/// <summary>
/// The banner shown after a ball.
/// </summary>
public enum ThrowStatus {
	Default,
	Gutter,
	Strike,
	Double_strike,
	Turkey,
	Spare,
}
