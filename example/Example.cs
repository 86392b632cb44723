// The game's start: builds in code the scene that the Unity editor would load, wiring each script's public
// fields as the scene does, then plays it on the stand-in engine from an input and prints what the screen shows.
using System;
using System.IO;
using UnityEngine;

public static class Example
{
	public static void Main(string[] args)
	{
		if (args.Length == 0)
		{
			Console.WriteLine("usage: dotnet run --project example -- \"^^^^^.....\" ('^' holds the mouse a tenth of a second, others let go)");
			return;
		}
		Play(Build(), args[0], Console.Out);
	}

	// One character a tenth of a second, five fixed steps.
	public static void Play(Playercontrol player, string input, TextWriter screen)
	{
		foreach (char c in input)
		{
			// Clearing for each character means the mouse counts as held only through a run of
			// '^'; a '.' leaves it released for its whole tenth.
			Input.held.Clear();
			if (c == '^')
				Input.held.Add("mouse 0");
			for (int i = 0; i < 5; i++)
				Engine.Step(0.02f);
			// The sperm count searches only the scene list, so the prefab built out of scene is
			// never counted; text1 is printed only while it is enabled.
			screen.WriteLine("{0:0.0}s y {1:0.00} | {2} | {3} | sperm {4} | {5}", Time.time, player.transform.position.y, player.points.guiText.text,
				player.best.guiText.text, GameObject.FindGameObjectsWithTag("Sperm").Length, player.text1.enabled ? player.text1.text : "");
		}
	}

	public static Playercontrol Build()
	{
		// The scene and the waiting coroutines are static, so this clears whatever an earlier
		// Build left before the new objects are added.
		Engine.NewScene();
		GameObject p = new GameObject();
		p.AddComponent<Rigidbody>();
		p.AddComponent<Collider>();
		p.AddComponent<MeshRenderer>();
		Playercontrol player = p.AddComponent<Playercontrol>();
		player.uVOffsetLoop = p.AddComponent<UVOffsetLoop>();
		player.uVOffsetLoop.offsetTime = 0.1f;
		player.trail = p.AddComponent<ParticleEmitter>();
		player.points = Text("").gameObject.AddComponent<Points>();
		player.points.startText = "Points ";
		player.best = Text("").gameObject.AddComponent<Best>();
		player.text1 = Text("Tap to start");
		player.text2 = Text("Hold: up");
		player.text3 = Text("Let go: down");
		player.line = new GameObject().AddComponent<MeshRenderer>();
		for (int side = -1; side <= 1; side += 2)
			At(0, side * (player.verticalLimit + 1), "Respawn").gameObject.AddComponent<Collider>().size = new Vector3(99, 1, 1);

		VeinController veins = new GameObject().AddComponent<VeinController>();
		veins.horizontalSpeed = 10;
		veins.veinLeft = At(-42.225f, 0);
		veins.veinMiddle = At(0, 0);
		veins.veinRight = At(42.225f, 0);
		player.veinController = veins;

		// Passing false keeps the prefab out of the scene: it gets no Start or Update and no tag
		// lookup finds it. Instantiate puts copies of it into the scene.
		GameObject prefab = new GameObject(false);
		prefab.tag = "Sperm";
		prefab.AddComponent<MeshRenderer>();
		prefab.AddComponent<Collider>().isTrigger = true;
		Sperm sperm = prefab.AddComponent<Sperm>();
		// Pointing at the prefab's own transform lets Instantiate remap the field, so each copy
		// moves its own transform.
		sperm.sperm = prefab.transform;
		sperm.uVOffsetLoop = prefab.AddComponent<UVOffsetLoop>();
		sperm.uVOffsetLoop.offsetTime = 0.1f;
		sperm.uVOffsetLoop.doOffset = true;
		SpermController spawner = new GameObject().AddComponent<SpermController>();
		spawner.sperm = prefab;
		spawner.veinController = veins;
		spawner.upperPoint = At(player.horizontalLimit + 2, 5);
		spawner.lowerPoint = At(player.horizontalLimit + 2, -5);
		player.spermController = spawner;

		At(0, 0, "MainCamera").gameObject.AddComponent<Cam>().playercontrol = player;
		return player;
	}

	static GUIText Text(string text)
	{
		GUIText g = new GameObject().AddComponent<GUIText>();
		g.text = text;
		return g;
	}

	static Transform At(float x, float y, string tag = null)
	{
		GameObject g = new GameObject();
		g.tag = tag;
		g.transform.position = new Vector3(x, y, 0);
		return g.transform;
	}
}
