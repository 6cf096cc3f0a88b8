// The player's and the physics' part, one typed command a line; see README.md for the list.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Every branch returns the text to print, and an empty string means the command prints nothing;
/// commands that act on the game run Engine.Step after setting their input, so each one is seen by
/// the scripts before the next line is read.
/// </summary>
public static class Commands
{
	/// <summary>
	/// The invariant culture makes "1.5" read the same on any machine locale; a word that is not a
	/// number throws FormatException, and Do does not catch it.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>Carries out one command and returns what it prints.</summary>
	public static string Do(string line)
	{
		// RemoveEmptyEntries keeps repeated spaces from making blank words, so "press  10   20"
		// gives ["press", "10", "20"]; only spaces separate words, not tabs.
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines whose first word starts with # are comments and print nothing.
		if (w.Length == 0 || w[0].StartsWith("#")) return "";
		switch (w[0])
		{
			case "scene":
				SceneManager2.instance.Load(w[1]);
				// Steps until the loaded level carries the asked name and the loading object is
				// hidden again, at most 500 steps; if that limit is reached the command still
				// returns quietly.
				for (int i = 0; i < 500 && (Application.loadedLevelName != w[1] || SceneManager2.instance.loading.activeSelf); i++) Engine.Step();
				return "";
			case "stage":
				StageGameControllerScript.stageNo = int.Parse(w[1]);
				return "";
			case "press":
				Input.Press(Number(w[1]), Number(w[2]));
				Engine.Step();
				return "";
			case "drag":
				// A finger moves a few pixels a frame.
				Vector3 from = Input.mousePosition, to = new Vector3(Number(w[1]), Number(w[2]), 0);
				// One step per 8 pixels, rounded up and at least one: from (0,0) to (20,0) is 20/8
				// = 2.5, so 3 steps at x 6.67, 13.33 and 20. A zero-length drag still makes one
				// step at the target.
				int steps = Math.Max(1, (int)Math.Ceiling((to - from).magnitude / 8));
				for (int i = 1; i <= steps; i++)
				{
					// i starts at 1, so the start point is not sent again, and the last step lands
					// exactly on the target; the start is wherever the last press or drag left the
					// mouse.
					Vector3 at = Vector3.Lerp(from, to, (float)i / steps);
					Input.Drag(at.x, at.y);
					Engine.Step();
				}
				return "";
			case "release":
				Input.Release(Number(w[1]), Number(w[2]));
				Engine.Step();
				return "";
			case "touch":
				// Parsing ignores case, so "began" and "Began" both work; an unknown phase name
				// throws ArgumentException.
				Input.SetTouch(Number(w[1]), Number(w[2]), (TouchPhase)Enum.Parse(typeof(TouchPhase), w[3], true));
				Engine.Step();
				return "";
			case "key":
				Input.Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
				Engine.Step();
				return "";
			case "pause":
				// Any word but "on" turns the pause off.
				Engine.Pause(w[1] == "on");
				return "";
			case "wait":
				Engine.Run(Number(w[1]));
				return "";
			case "knock":
				// The pin numbers are parsed lazily inside Knock's loop, so a bad number throws
				// only after the pins listed before it have fallen.
				return Knock(w.Skip(1).Select(int.Parse));
			case "hit":
				GameObject target = GameObject.Find(w[1]);
				if (target == null) return "no " + w[1] + " on the lane\n";
				// The ball gets the trigger message with the target's collider, as if it had
				// rolled into that object.
				GameObject.Find("strike_ball").SendMessage("OnTriggerEnter", target.GetComponent<Collider>());
				return "";
			case "button":
				return Button(w[1], w.Length > 2 ? w[2] : null);
			case "show":
				return Show();
			default:
				return "unknown command: " + w[0] + "\n";
		}
	}

	// The ball strikes the pins and they fall over.
	static string Knock(IEnumerable<int> pins)
	{
		// Knock looks up the ball once and uses its velocity at this moment for every pin.
		GameObject ball = GameObject.Find("strike_ball");
		var said = new StringBuilder();
		foreach (int n in pins)
		{
			GameObject pin = GameObject.Find("pin_" + n);
			// A missing pin is reported and skipped, so the others in the list still fall.
			if (pin == null) { said.AppendLine("pin " + n + " is not standing"); continue; }
			pin.SendMessage("OnCollisionEnter", new Collision(ball, ball.GetComponent<Rigidbody>().velocity));
			// After the message, each pin is laid on its side and lowered by 0.35, so it shows as
			// fallen.
			pin.transform.rotation = Quaternion.Euler(90, 0, 0);
			pin.transform.position += new Vector3(0, -0.35f, 0);
		}
		return said.ToString();
	}

	// A UI button sends its method to the scene's controller; a button on a window closes it.
	static string Button(string method, string arg)
	{
		// The stage controller is looked for first, and the 10-frame game's controller only when
		// there is none.
		Component controller = (Component)UnityEngine.Object.FindObjectOfType(typeof(StageGameControllerScript))
			?? (Component)UnityEngine.Object.FindObjectOfType(typeof(GameControllerScript));
		if (controller == null) return "no controller in this scene\n";
		// When the method is listed in Scenes.ButtonWindow, the named window is closed first, but
		// only if it is open.
		if (Scenes.ButtonWindow.TryGetValue(method, out string window))
		{
			MessageWindow w = GameObject.Find(window).GetComponent<MessageWindow>();
			if (w.openFlag) w.Close();
		}
		int number;
		// The optional argument goes as null when absent, as an int when it parses, otherwise as
		// the word itself: "button X 3" sends 3, and "button X abc" sends "abc".
		controller.gameObject.SendMessage(method, arg == null ? null : int.TryParse(arg, out number) ? (object)number : arg);
		Engine.Step();
		return "";
	}

	static string Show()
	{
		var s = new StringBuilder();
		s.AppendLine("scene: " + Application.loadedLevelName);
		var boards = UnityEngine.Object.FindObjectsOfType<FrameScore>();
		// Cells are grouped by their parent, so each score board prints as one line.
		foreach (var board in boards.GroupBy(f => f.transform.parent))
		{
			// Each cell shows its three ball labels, with "." for an empty one, then its total:
			// labels "X", "", "" and "30" read "X . . =30".
			string cells = string.Join(" | ", board.Select(f => string.Join(" ", f.labels.Take(3).Select(l => l.text == "" ? "." : l.text)) + " =" + f.labels[3].text));
			// A board whose labels are all empty is left out.
			if (board.Any(f => f.labels.Any(l => l.text != ""))) s.AppendLine("frames: " + cells);
		}
		var stars = new[] { "Star1", "Star2", "Star3" }.Select(GameObject.Find).Where(g => g != null).Select(g => g.GetComponent<UISprite>().spriteName);
		if (stars.Any()) s.AppendLine("stars: " + string.Join(" ", stars));
		foreach (string hud in new[] { "CurveLabel", "LineLabel", "WeightLabel" })
		{
			GameObject g = GameObject.Find(hud);
			if (g != null) s.AppendLine(hud + ": " + g.GetComponent<UILabel>().text);
		}
		// Only open windows are listed, each with the active labels directly under its panel.
		foreach (MessageWindow w in UnityEngine.Object.FindObjectsOfType<MessageWindow>().Where(w => w.openFlag))
		{
			var labels = Engine.Live().Where(g => g.activeInHierarchy && g.transform.parent == w.panel.transform)
				.Select(g => g.GetComponent<UILabel>()).Where(l => l != null).Select(l => l.name + "=" + l.text);
			// Only result stars under this window's panel whose Animator is enabled are counted:
			// two enabled stars add " stars=2".
			var result = new[] { "ResultStar1", "ResultStar2", "ResultStar3" }.Select(GameObject.Find)
				.Where(g => g != null && g.transform.parent == w.panel.transform && g.GetComponent<Animator>().enabled);
			GameObject perfect = Engine.Live().FirstOrDefault(g => g.name == "PerfectIcon" && g.activeInHierarchy && g.transform.parent == w.panel.transform);
			s.AppendLine("window open: " + w.name + " " + string.Join(" ", labels) + (result.Any() ? " stars=" + result.Count() : "") + (perfect != null ? " PERFECT" : ""));
		}
		var playing = UnityEngine.Object.FindObjectsOfType<Animation>().Where(a => a.isPlaying).Select(a => a.name);
		if (playing.Any()) s.AppendLine("playing: " + string.Join(" ", playing));
		// Distinct lists a source name once even if several sources with that name are playing.
		var sounds = UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying && !a.mute).Select(a => a.name).Distinct();
		if (sounds.Any()) s.AppendLine("sounds: " + string.Join(" ", sounds));
		GameObject ball = GameObject.Find("strike_ball");
		if (ball != null)
		{
			Rigidbody body = ball.GetComponent<Rigidbody>();
			// The screen position is cast to Vector2, which drops the depth.
			s.AppendLine("ball: at " + ball.transform.position + " speed " + body.velocity + " scale " + ball.transform.localScale.x
				+ " mass " + body.mass + " on screen " + (Vector2)Camera.main.WorldToScreenPoint(ball.transform.position));
		}
		return s.ToString();
	}
}
