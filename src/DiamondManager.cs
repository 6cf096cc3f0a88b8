using UnityEngine;

/// <summary>
/// Opens the diamond shop window when the player is short of diamonds.
/// </summary>
public class DiamondManager : MonoBehaviour {

	public MessageWindow shopWindow;

	public void OpenOrConnect()
	{
		shopWindow.Open();
	}
}
