// The host's part: builds in code what the scenes hold, runs frames, and feeds tracking and taps
// read from standard input.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

public static class Program
{
	public static Dictionary<string, TrackableBehaviour> targets;

	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
			Command(line);
	}

	// The loader scene and its first frame, then the AR scene and its first frame.
	public static void Start()
	{
		new GameObject("Loader").AddComponent<ObbLoader>().messageText = new GameObject("Message").AddComponent<Text>();
		Engine.Frame();
		ArScene();
		Engine.Frame();
	}

	static void ArScene()
	{
		targets = new Dictionary<string, TrackableBehaviour>();
		Make("Main Camera", null, 0, 0).AddComponent<Camera>();
		GameObject bear = Target("bear");
		bear.AddComponent<Renderer>();
		AnimalTouchCtr touch = bear.AddComponent<AnimalTouchCtr>();
		touch.ani = bear.AddComponent<Animator>();
		touch.aud = targets["bear"].GetComponent<DefaultTrackableEventHandler>().aud;
		Colliders(bear.transform, 1, "BEAR_Face_Fox", "BEAR_Face_Dog", "BEAR_Face_Cat", "BEAR_Face_Bat", "BEAR_Face_Dad");
		GameObject chameleon = Make("chameleon body", Target("chameleon").transform, 0, 0);
		chameleon.AddComponent<TouchController>();
		GameObject lagoon = Make("lagoon", chameleon.transform, 0, 0);
		lagoon.AddComponent<Animator>();
		lagoon.AddComponent<Renderer>();
		Colliders(lagoon.transform, 3, "Mouth", "Eye", "Belly", "Tail", "Foot");
	}

	// A target: its model first, then an object whose first child holds the target's sound.
	static GameObject Target(string name)
	{
		GameObject target = Make(name, null, 0, 0);
		targets[name] = target.AddComponent<TrackableBehaviour>();
		targets[name].TrackableName = name;
		GameObject model = Make(name + " model", target.transform, 0, 0);
		target.AddComponent<DefaultTrackableEventHandler>().aud = Make(name + " voice", Make(name + " audio", target.transform, 0, 0).transform, 0, 0).AddComponent<AudioSource>();
		return model;
	}

	// Colliders side by side at x = 1, 2, 3 ... on screen row y.
	static void Colliders(Transform parent, float y, params string[] names)
	{
		for (int i = 0; i < names.Length; i++)
			Make(names[i], parent, i + 1, y).AddComponent<Collider>();
	}

	static GameObject Make(string name, Transform parent, float x, float y)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent;
		o.transform.position = new Vector3(x, y, 0);
		return o;
	}

	public static void Command(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		TrackableBehaviour.Status status;
		float x, y;
		if (w.Length == 3 && w[0] == "track" && targets.ContainsKey(w[1]) && Enum.TryParse(w[2], out status) && Enum.IsDefined(status))
			targets[w[1]].ReportStatus(status);
		else if (w.Length == 3 && w[0] == "tap" && float.TryParse(w[1], out x) && float.TryParse(w[2], out y))
			Engine.Tap(x, y);
		else if (w.Length == 2 && w[0] == "wait" && float.TryParse(w[1], out x))
			Engine.Wait(x);
		else
			Console.WriteLine("Can't read: " + line);
	}
}
