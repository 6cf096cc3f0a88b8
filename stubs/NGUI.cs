// Stand-in for the NGUI widgets the scripts call (UILabel, UISprite, UIPanel, UIInput, TweenScale):
// they keep their text, sprite and alpha; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
	public string spriteName = "";
	public float alpha = 1;
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1;
}

public class UIInput : MonoBehaviour
{
	public string value = "";
}

/// <summary>Scales its object from 'from' to 'to' over duration seconds, then sends callWhenFinished to eventReceiver.</summary>
public class TweenScale : MonoBehaviour
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;
	public float duration = 1;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float factor;
	bool playing;

	public void ResetToBeginning()
	{
		factor = 0;
		transform.localScale = from;
	}

	public void PlayForward() { playing = true; }

	void Update()
	{
		if (!playing) return;
		factor += Time.deltaTime / duration;
		transform.localScale = Vector3.Lerp(from, to, factor);
		if (factor < 1) return;
		playing = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished);
	}
}
