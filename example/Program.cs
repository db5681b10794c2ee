// The host: it does Unity's part for the scripts in src/. It starts the game at the Menu scene, the first in the build,
// and runs the frame loop on the commands read from standard input, one a line (the README lists them).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	public static void Main()
	{
		Start();
		// Reads one command a line until standard input ends or Application.Quit sets Engine.quit;
		// a quit stops the loop before the next line is read.
		for (string line; !Engine.quit && (line = Console.ReadLine()) != null;) Run(line);
	}

	public static void Start()
	{
		Engine.Reset();
		Engine.Scenes["Menu"] = Scenes.Menu;
		Engine.Scenes["Scene1"] = Scenes.Scene1;
		Engine.Load("Menu");
	}

	public static void Run(string line)
	{
		// Splits off only the command word and keeps the rest whole: "set
		// PlayerControl.activeCamera 1" gives the command "set" and the argument
		// "PlayerControl.activeCamera 1", whose first word splits on dots into the path
		// PlayerControl, activeCamera.
		var words = line.Trim().Split(' ', 2);
		var argument = words.Length > 1 ? words[1] : "";
		var path = argument.Split(' ')[0].Split('.');
		// Matches behaviours whose class name is path[0], counting only those in the scene and
		// active in the hierarchy; the list is built for every command and is empty when nothing
		// matches.
		var live = Engine.Live<MonoBehaviour>().Where(b => b.GetType().Name == path[0]).ToList();
		try
		{
			switch (words[0])
			{
				case "frames":
					for (var n = int.Parse(argument); n > 0 && !Engine.quit; n--) Engine.Frame(1 / 60f);
					break;
				case "click":
					// Calls the named public method of the first match; with no match, live[0]
					// throws and the catch below prints the error.
					live[0].GetType().GetMethod(path[1]).Invoke(live[0], null);
					break;
				case "set":
					var value = argument.Contains(' ') ? argument[(argument.IndexOf(' ') + 1)..] : "";
					// path[1..^1] are the members walked from each behaviour and path[^1] is the
					// one set, so "set PlayerControl.BirdsIndicator.value 3" reads BirdsIndicator
					// and sets its value to 3.
					foreach (var b in live) Set(path[1..^1].Aggregate((object)b, Get), path[^1], value);
					break;
				case "key":
					Engine.Press(Enum.Parse<KeyCode>(argument));
					break;
				case "aim":
					var p = argument.Split(' ').Select(float.Parse).ToArray();
					var player = Engine.Live<PlayerControl>()[0].transform;
					player.rotation = Quaternion.LookRotation(new Vector3(p[0], p[1], p[2]) - player.position);
					break;
				case "print":
					foreach (var b in live) Console.WriteLine(path[1..].Aggregate((object)b, Get));
					break;
				case "prefs":
					foreach (var pref in Engine.Prefs()) Console.WriteLine(pref);
					break;
				case "load":
					Engine.Load(argument);
					break;
				case "gizmos":
					foreach (var b in Engine.Live<MonoBehaviour>()) b.GetType().GetMethod("OnDrawGizmos")?.Invoke(b, null);
					break;
				default:
					// Blank lines and lines starting with # pass silently.
					if (words[0] != "" && !words[0].StartsWith("#")) Console.WriteLine($"unknown command: {line}");
					break;
			}
		}
		catch (Exception e)
		{
			// Reflection calls wrap the thrown exception, so the inner message is printed when
			// there is one.
			Console.WriteLine($"{line}: {(e.InnerException ?? e).Message}");
		}
	}

	static object Get(object obj, string member)
	{
		var field = obj.GetType().GetField(member);
		// A field is tried before a property of the same name; with neither, GetProperty gives
		// null and the call throws.
		return field != null ? field.GetValue(obj) : obj.GetType().GetProperty(member).GetValue(obj);
	}

	static void Set(object obj, string member, string value)
	{
		var field = obj.GetType().GetField(member);
		var property = obj.GetType().GetProperty(member);
		var type = field?.FieldType ?? property.PropertyType;
		// Converts with the invariant culture, so "0.5" parses the same in any locale; a type that
		// Convert.ChangeType can't reach throws.
		var converted = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		if (field != null) field.SetValue(obj, converted);
		else property.SetValue(obj, converted);
	}
}
