using UnityEngine;

/// <summary>
/// A window (result, continue, reward, video, shop, exit). Its own object stays active so that
/// FindObjectsOfType still sees it while closed; the panel is what shows and hides.
/// </summary>
public class MessageWindow : MonoBehaviour {

	public GameObject panel;

	public bool openFlag;

	public void Open()
	{
		openFlag = true;
		panel.SetActive(true);
	}

	public void Close()
	{
		openFlag = false;
		panel.SetActive(false);
	}
}
