// The start: the log server stand-in, the scenes, then one command a line from standard input.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		using (var server = new LogServer())
		{
			URL.Base = server.BaseUrl;
			Scenes.Start();
			string line;
			while (!Application.quitRequested && (line = Console.ReadLine()) != null)
			{
				Console.Write(Commands.Do(line));
			}
			if (!Application.quitRequested) Application.Quit();
		}
	}
}
