// The example host: builds the lobby and runs the frame loop on commands read from standard input,
// one a line: a key name (pressed for one frame), "click NAME", "wait SECONDS".
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Host.Reset();
		Host.LevelLoaded += name => Console.WriteLine("level loaded: " + name);
		Host.RegisterScene("1_lobby", LobbyScene.Build);
		Application.LoadLevel("1_lobby");
		Host.Step();

		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Trim().Split(' ', 2);
			if (words[0] == "") continue;
			if (words[0] == "wait") {
				Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
			} else if (words[0] == "click") {
				GameObject target = GameObject.Find(words[1]);
				if (target) Host.Click(target);
				else Console.WriteLine("nothing named " + words[1] + " to click");
			} else {
				KeyCode key;
				if (Enum.TryParse(words[0], out key)) Host.Press(key);
				else Console.WriteLine("unknown command: " + line);
			}
			Console.WriteLine("> " + line + ": PlayerSex " + PlayerPrefs.GetInt("PlayerSex") + ", sound " + (AudioListener.pause ? "off" : "on"));
		}
	}
}
