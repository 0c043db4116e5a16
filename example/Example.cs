// The start: does the engine's part and no more. It loads the placeholder scene (blank objects with
// names, positions, colours and texts only, standing in for the engine's scene file, which is not
// written), runs one step, then takes the commands step, key, click, call and show from standard
// input, one a line, until the input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Example {

	public static void Main() {
		Load();
		string line;
		while (!Engine.Quit && (line = Console.ReadLine()) != null) {
			try { Execute(line); }
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
		}
	}

	/// <summary>
	/// Loads the placeholder scene and runs one step, so that every script's Start runs.
	/// </summary>
	public static void Load() {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Clear();
		GameObject script = Blank("ScriptObject", 0, 0, 0);
		script.AddComponent<AudioSource>();
		AudioScript audio = script.AddComponent<AudioScript>();
		foreach (FieldInfo clip in typeof(AudioScript).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
			clip.SetValue(audio, new AudioClip { name = clip.Name });
		script.AddComponent<MainScript>();
		script.AddComponent<CountScript>();
		script.AddComponent<GameOverScipt>();
		GameObject label = Blank("NumberObject", 0, 0, 0);
		label.AddComponent<TextMesh>();
		Engine.Scene.Remove(label); // a template, outside the scene
		script.AddComponent<NumbersScript>().NumberObject = label;
		script.AddComponent<QuitOnly>();
		script.AddComponent<NewBehaviourScript11>();
		foreach (string name in new[] { "3", "2", "1", "Fade", "Mask box 3", "Mask box 4" }) {
			GameObject part = Blank(name, 0, name == "3" ? 2.6f : 0, 0);
			if (!name.StartsWith("Mask")) part.renderer.material.color.a = 0;
		}
		Blank("GO1", 13, 1.5f, 2.5f);
		Blank("GO2", 3, 1.0f, 2.5f);
		GameObject trail = Blank("NumbersTrail", 0, 5.3f, 0);
		for (int i = 0; i < 4; i++) {
			GameObject number = Blank("nn" + i, i, 5.3f, 0);
			number.transform.parent = trail.transform;
			number.AddComponent<TextMesh>().text = i.ToString();
			number.renderer.enabled = false;
		}
		for (int i = 1; i <= 3; i++) {
			GameObject cube = Blank("Cube" + i, 2 * i - 4, 0, 0);
			CubeScript cubeScript = cube.AddComponent<CubeScript>();
			cubeScript.AlertColor = new Color(1, 1, 0, 1);
			cubeScript.ErrorColor = new Color(1, 0, 0, 1);
			for (int k = 0; k < 2; k++)
				Blank(cube.name + " side " + k, 2 * i - 4, 0, 0).transform.parent = cube.transform;
		}
		Engine.Step();
	}

	static GameObject Blank(string name, float x, float y, float z) {
		GameObject blank = new GameObject(name);
		blank.transform.position = new Vector3(x, y, z);
		blank.AddComponent<Renderer>().material.color = new Color(0.5f, 0.5f, 0.5f, 1);
		return blank;
	}

	public static void Execute(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault()) {
			case null:
				break;
			case "step":
				for (int i = words.Length > 1 ? int.Parse(words[1]) : 1; i > 0 && !Engine.Quit; i--)
					Engine.Step();
				break;
			case "key":
				Engine.Keys.Add(Enum.Parse<KeyCode>(words[1]));
				break;
			case "click":
				Engine.Click = (float.Parse(words[1]), float.Parse(words[2]));
				break;
			case "call":
				Component target = Type.GetType(words[2]) is Type type ? Find(words[1]).GetComponent(type) : null;
				Call(target ?? throw new ArgumentException($"no {words[2]} on {words[1]}"), words[3], words.Skip(4).Select(float.Parse).ToArray());
				break;
			case "show" when words.Length == 1:
				Engine.Drawn.ForEach(Console.WriteLine);
				break;
			case "show":
				Console.WriteLine(Show(Find(string.Join(' ', words.Skip(1)))));
				break;
			default:
				Console.WriteLine("unknown command " + words[0]);
				break;
		}
	}

	static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no object " + name);

	/// <summary>
	/// Calls the public method of that name whose parameters take the numbers given: an int or a
	/// float each, three for a Vector3.
	/// </summary>
	static void Call(Component target, string name, float[] numbers) {
		foreach (MethodInfo method in target.GetType().GetMethods().Where(m => m.Name == name)) {
			ParameterInfo[] parameters = method.GetParameters();
			if (parameters.Sum(p => p.ParameterType == typeof(Vector3) ? 3 : 1) != numbers.Length) continue;
			int next = 0;
			object[] arguments = parameters.Select(p => p.ParameterType == typeof(Vector3)
				? new Vector3(numbers[next++], numbers[next++], numbers[next++])
				: Convert.ChangeType(numbers[next++], p.ParameterType)).ToArray();
			method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, arguments, null);
			return;
		}
		throw new ArgumentException($"no method {name} of {target.GetType().Name} takes {numbers.Length} numbers");
	}

	static string Show(GameObject shown) {
		Color color = shown.renderer.material.color;
		TextMesh text = shown.GetComponent<TextMesh>();
		return $"{shown.name} pos {Three(shown.transform.position)} rot {Three(shown.transform.eulerAngles)} "
			+ $"scale {Three(shown.transform.localScale)} color {color.r:F2} {color.g:F2} {color.b:F2} {color.a:F2} "
			+ (shown.renderer.enabled ? "shown" : "hidden") + (text == null ? "" : " text " + text.text);
	}

	static string Three(Vector3 v) => $"{v.x:F2} {v.y:F2} {v.z:F2}";
}
