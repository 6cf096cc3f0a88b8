using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program's scenes afresh, with a save file of its own and the log server
/// stand-in, and plays through the example's commands.
/// </summary>
public class Play : IDisposable
{
	protected readonly LogServer Server = new LogServer();
	readonly string save = Path.GetTempFileName();

	public Play()
	{
		File.Delete(save);
		EncryptedPlayerPrefs.FilePath = save;
		URL.Base = Server.BaseUrl;
		Restart();
	}

	/// <summary>A new run of the program on the same save.</summary>
	protected void Restart()
	{
		Engine.Reset();
		UnityEngine.Random.InitState(1);
		Scenes.Start();
		Engine.Step();
	}

	public void Dispose()
	{
		Server.Dispose();
		File.Delete(save);
	}

	protected static string Do(params string[] lines) { return string.Concat(lines.Select(Commands.Do)); }

	protected static void Stage(int n) { Do("stage " + n, "scene Stage", "wait 0.1"); }

	protected static GameObject Ball { get { return GameObject.Find("strike_ball"); } }

	/// <summary>A flick up from the ball's screen spot.</summary>
	protected static void Throw()
	{
		Vector3 spot = Camera.main.WorldToScreenPoint(Ball.transform.position);
		Do($"press {spot.x} {spot.y}", $"drag {spot.x} {spot.y + 160}", $"release {spot.x} {spot.y + 160}", "wait 0.3");
	}

	/// <summary>One ball that knocks down the first count standing pins and reaches the pit; then it is scored.</summary>
	protected static void Bowl(params int[] counts)
	{
		foreach (int count in counts)
		{
			Throw();
			Knock(count);
			Do("hit Pit", "wait 3");
		}
	}

	protected static void Knock(int count)
	{
		var standing = Enumerable.Range(1, 10).Where(n => GameObject.Find("pin_" + n) != null).Take(count);
		if (count > 0) Do("knock " + string.Join(" ", standing));
	}

	protected static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	/// <summary>The first score board's cells as "balls=total", e.g. "X..=30".</summary>
	protected static string[] Board()
	{
		return UnityEngine.Object.FindObjectsOfType<FrameScore>().GroupBy(f => f.transform.parent).First()
			.Select(f => string.Concat(f.labels.Take(3).Select(l => l.text == "" ? "." : l.text)) + "=" + f.labels[3].text).ToArray();
	}

	protected static bool Open(string window) { return Find<MessageWindow>(window).openFlag; }
}
