// The start: plays the engine's part for the game's scripts. It builds the boot scene, or the scene
// named on the command line, and then takes one command a line on standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static int Main(string[] args)
	{
		Engine.SceneBuilder = Scenes.Build;
		Engine.Reset();
		if (!Engine.LoadScene(args.Length > 0 ? args[0] : "boot")) return 1;
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// A name with spaces is written in double quotes.
			string[] words = System.Text.RegularExpressions.Regex.Matches(line, "\"([^\"]*)\"|(\\S+)")
				.Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			if (words[0] == "quit") break;
			try { Console.WriteLine(Run(words)); }
			catch (Exception ex) { Console.WriteLine("? " + ex.Message); }
		}
		return 0;
	}

	/// <summary>One command; returns what it prints.</summary>
	public static string Run(string[] w)
	{
		switch (w[0])
		{
			case "wait":
				Engine.Wait(float.Parse(w[1], CultureInfo.InvariantCulture));
				return "time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + ", scene " + Engine.CurrentScene;
			case "load":
				Engine.LoadScene(w[1]);
				return "scene " + Engine.CurrentScene;
			case "key":
				Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
				return "key " + w[1];
			case "call":
				return Call(Find(w[1]), w[2], w[3], w.Length > 4 ? string.Join(" ", w.Skip(4)) : null);
			case "contact":
				GameObject other = Find(w[2]);
				Collider collider = other.GetComponent<Collider>();
				if (collider == null) throw new ArgumentException(w[2] + " has no collider");
				Engine.Contact(Find(w[1]), collider);
				return "contact " + w[1] + " " + w[2];
			case "show":
				return w.Length > 1 ? Show(Find(w[1]), 0) : string.Concat(Engine.AllObjects.Where(g => g.transform.parent == null).Select(g => Show(g, 0)));
			case "prefs":
				return string.Join("\n", PlayerPrefs.All().OrderBy(p => p.Key).Select(p => p.Key + " = " + p.Value));
		}
		throw new ArgumentException("unknown command " + w[0]);
	}

	/// <summary>An object by name, active ones first.</summary>
	public static GameObject Find(string name)
	{
		GameObject go = Engine.AllObjects.Where(g => g.name == name).OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault();
		if (go == null) throw new ArgumentException("no object " + name);
		return go;
	}

	/// <summary>
	/// Sends METHOD to the component, as a button click or an animation event does; COMPONENT
	/// GameObject reaches the object itself, and a METHOD that names a field (static too) sets it to
	/// ARG.
	/// </summary>
	public static string Call(GameObject go, string component, string method, string arg)
	{
		object target = component == "GameObject" ? (object)go : go.GetComponent(ComponentType(component));
		if (target == null) throw new ArgumentException(go.name + " has no " + component);
		Type type = target.GetType();
		FieldInfo field = type.GetField(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		if (field != null)
		{
			field.SetValue(target, Convert(arg, field.FieldType));
			return component + "." + method + " = " + arg;
		}
		int count = arg == null ? 0 : 1;
		MethodInfo m = null;
		for (Type t = type; t != null && m == null; t = t.BaseType)
			m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
				.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == count);
		if (m == null) throw new ArgumentException(component + " has no method " + method);
		object[] args = count == 0 ? null : new[] { Convert(arg, m.GetParameters()[0].ParameterType) };
		if (target is Component c) Engine.Call(c, method, args);
		else m.Invoke(target, args);
		return "called " + component + "." + method;
	}

	static Type ComponentType(string name)
	{
		foreach (Assembly a in new[] { typeof(GameManager).Assembly, typeof(GameObject).Assembly })
		{
			Type t = a.GetTypes().FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
			if (t != null) return t;
		}
		throw new ArgumentException("no component type " + name);
	}

	static object Convert(string arg, Type type)
	{
		if (type.IsEnum) return Enum.Parse(type, arg);
		if (type == typeof(string)) return arg;
		return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
	}

	/// <summary>The object and its children with their active flags, texts, images and positions.</summary>
	public static string Show(GameObject go, int depth)
	{
		string line = new string(' ', depth * 2) + go.name + (go.activeSelf ? "" : " [inactive]") + " @" + go.transform.position;
		foreach (Component c in go.GetComponents<Component>())
		{
			if (c is Text text) line += " text=\"" + text.text + "\"";
			else if (c is TextMesh mesh) line += " text=\"" + mesh.text + "\"";
			else if (c is Image image) line += " image(" + (image.enabled ? "on" : "off") + ", fill " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) + ")";
			else if (c is Button button) line += " button(" + (button.interactable ? "on" : "off") + ")";
			else if (c is MonoBehaviour mb) line += " " + mb.GetType().Name + (mb.enabled ? "" : "(off)");
		}
		string result = line + "\n";
		foreach (Transform child in go.transform) result += Show(child.gameObject, depth + 1);
		return result;
	}
}
