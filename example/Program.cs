// Plays the Unity engine's part: loads a scene through Scenes, runs frames on typed commands and
// prints what the engine reports.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

const string prefsFile = "playerprefs.txt";
Scenes.Register();
if (File.Exists(prefsFile))
	PlayerPrefs.Load(prefsFile);
Host.Report = Console.WriteLine;
Host.Load(args.Length > 0 ? args[0] : "Startup");
Host.Step();
string line;
while (!Host.quit && (line = Console.ReadLine()) != null)
{
	var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	float Number(int i) => float.Parse(word[i], CultureInfo.InvariantCulture);
	switch (word.Length > 0 ? word[0] : "")
	{
		case "click":
			Host.Mouse(Number(1), Number(2), true);
			Host.Mouse(Number(1), Number(2), false);
			break;
		case "swipe":
			Host.Mouse(Number(1), Number(2), true);
			Host.Mouse(Number(3), Number(4), false);
			break;
		case "key":
			Host.Key(Enum.Parse<KeyCode>(word[1]));
			break;
		case "wait":
			Host.Wait(Number(1));
			break;
		case "show":
			Show();
			break;
		default:
			Console.WriteLine("commands: click X Y | swipe X1 Y1 X2 Y2 | key Escape | wait S | show");
			break;
	}
}
PlayerPrefs.Save(prefsFile);

// Screen points are in pixels from the top left, as the commands take them.
static void Show()
{
	foreach (var d in GUI.drawn)
		Console.WriteLine($"{d.kind} \"{d.text}\" at {d.rect.x:0},{d.rect.y:0} size {d.rect.width:0}x{d.rect.height:0} style {d.style}");
	foreach (var o in Host.objects)
	{
		var point = Camera.main.WorldToViewportPoint(o.transform.position);
		if (point.z <= 0)
			continue;
		var text = (o.GetComponent(typeof(TextMesh)) as TextMesh)?.text ?? o.renderer?.material.mainTexture?.name;
		Console.WriteLine($"{o.name} at {point.x * Screen.width:0},{(1 - point.y) * Screen.height:0} {text}");
	}
}
