/*
 * Gives every test a fresh game. On first construction it records every writable static field in
 * the game's assembly, and each later test object writes those values back. It also sets
 * PLAYERPREFS_FILE to a new temporary path, installs the scene table and log, and resets the
 * engine. Parallel test runs are switched off for the assembly because all of this state is static
 * and shared. The helpers drive the engine through scene loads, waits, key presses and calls by
 * object name, and Boot and Fight chain them into the usual starting points.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game as the host does: its scene table, frames and commands.</summary>
public abstract class Harness
{
	static List<KeyValuePair<FieldInfo, object>> statics;
	protected readonly StringWriter log = new StringWriter();

	protected Harness()
	{
		// Constants and readonly statics are skipped because they can't be reassigned. Open
		// generic types are skipped because their fields can't be read without type arguments.
		if (statics == null)
			statics = typeof(GameManager).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
				.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				.Where(f => !f.IsLiteral && !f.IsInitOnly)
				.Select(f => new KeyValuePair<FieldInfo, object>(f, f.GetValue(null))).ToList();
		// Restoring copies references back, so a static such as EnemyManager._instance points
		// again at whatever it held at snapshot time.
		foreach (var pair in statics) pair.Key.SetValue(null, pair.Value);
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt"));
		Engine.SceneBuilder = Scenes.Build;
		Engine.Log = log;
		Engine.Reset();
		// This comes after the reset because tests that press a sound button leave the volume at
		// 0.
		AudioListener.volume = 1f;
	}

	protected static void Load(string scene) { Assert.True(Engine.LoadScene(scene)); Engine.Step(); }
	protected static void Wait(float seconds) { Engine.Wait(seconds); }
	protected static GameObject Find(string name) { return Program.Find(name); }
	protected static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
	protected static void Call(string obj, string component, string method, string arg = null) { Program.Call(Find(obj), component, method, arg); }
	protected static void Contact(string obj, string other) { Program.Run(new[] { "contact", obj, other }); }
	protected static string Text(string name) { return Get<Text>(name).text; }
	protected static bool Active(string name) { return Find(name).activeInHierarchy; }
	protected static void Key(KeyCode key) { Engine.PressKey(key); Engine.Step(); }

	/// <summary>From the boot scene to the seeded menu, as a first start goes.</summary>
	protected static void Boot() { Load("boot"); Wait(0.6f); Assert.Equal("NewMenu", Engine.CurrentScene); }

	/// <summary>A fight after the tutorial: enemies placed and one selected.</summary>
	protected static void Fight(int level = 0)
	{
		Boot();
		// Without this flag SS_Level1 opens the tutorial, as
		// TutorialAcceptsPromptedMovesThenCompletes shows.
		PlayerPrefs.SetString("tutoComplete", "true");
		Load("NewMenu");
		StaticVariables.selectedLevel = level;
		Load("SS_Level1");
		Wait(3.7f);
		Assert.NotNull(EnemyManager._instance.selectedEnemy);
	}

	protected void NoErrors() { Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors)); }
}
