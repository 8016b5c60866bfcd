/*
 * Feeds the game one command per input line until input ends or Engine.Quit is set; the first word
 * picks the action and the second usually names the object it acts on.
 */
using System;
using System.Globalization;
using UnityEngine;

// The start: builds the scenes, loads scene 0 and plays the engine's part, one typed command a line.
public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Engine.Start();
		string line;
		while (!Engine.Quit && (line = Console.ReadLine()) != null) Run(line);
	}

	public static void Run(string line)
	{
		var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		if (words[0] == "wait") { Engine.Wait(Number(words[1])); return; }
		if (words[0] == "key") { Engine.Key(Enum.Parse<KeyCode>(words[1])); return; }
		// show looks the object up with Named, which also finds inactive objects; every other
		// command uses Find, so a hidden object gets the "no active object" message.
		var target = words[0] == "show" ? Engine.Named(words[1]) : GameObject.Find(words[1]);
		if (target == null) { Engine.Log.WriteLine("no active object " + words[1]); return; }
		switch (words[0])
		{
			case "send":
				if (!Engine.Send(target, words[2])) Engine.Log.WriteLine("SendMessage " + words[2] + " has no receiver!");
				break;
			case "touch": Engine.Touch(target); break;
			case "leave": Engine.Leave(target); break;
			case "move": target.transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4])); break;
			case "show": Engine.Screen.WriteLine(Engine.Show(target)); break;
			default: Engine.Log.WriteLine("unknown command " + words[0]); break;
		}
	}

	/// <summary>
	/// Invariant culture, so 2.5 parses as two and a half even where the machine's decimal mark is
	/// a comma.
	/// </summary>
	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }
}
