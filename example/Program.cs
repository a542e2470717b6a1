// Host: loads "start", then runs commands from standard input (see README). A number given as
// the argument seeds the random rolls, so a run with the same commands plays the same stage again.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

if (args.Length > 0) UnityEngine.Random.InitState(int.Parse(args[0]));
Scenes.Register();
SceneManager.LoadScene("start");
Engine.Step();
string line;
while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
{
	var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (a.Length == 0) continue;
	if (a[0] == "quit") break;
	switch (a[0])
	{
		case "wait": Engine.Run(float.Parse(a[1], CultureInfo.InvariantCulture)); break;
		case "hold": Engine.SetKey(Enum.Parse<KeyCode>(a[1]), true); break;
		case "release": Engine.SetKey(Enum.Parse<KeyCode>(a[1]), false); break;
		case "axis": Engine.SetAxis(a[1], float.Parse(a[2], CultureInfo.InvariantCulture)); break;
		case "press": Engine.PressButton(a[1]); break;
		case "click": Engine.Step(); Click(a[1]); Engine.Step(); break; // a frame runs first, as the UI clicks inside one
		case "show": Show(); break;
		default: Console.Error.WriteLine("unknown command: " + line); break;
	}
}

static void Click(string name)
{
	var go = GameObject.Find(name);
	if (go == null) { Console.Error.WriteLine("no active button " + name); return; }
	go.GetComponent<backrend>()?.ButtonPush();
	go.GetComponent<serectseen>()?.ButtonPush();
	var hud = UnityEngine.Object.FindObjectOfType<StageHud>();
	if (hud == null) return;
	if (name == "Replay") hud.reeply();
	else if (name == "Next") hud.scoas();
	else if (name == "Next2") hud.scoas2();
}

static void Show()
{
	Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
	Scenes.Texts.RemoveAll(t => t == null);
	foreach (var t in Scenes.Texts)
		if (t.gameObject.activeInHierarchy) Console.WriteLine("text " + t.gameObject.name + ": " + t.text);
	foreach (var name in new[] { "hero", "boss" })
	{
		var go = GameObject.Find(name);
		if (go != null)
			Console.WriteLine(FormattableString.Invariant($"{name}: ({go.transform.position.x:0.00}, {go.transform.position.y:0.00})"));
	}
}
