// The start: builds in code what the Unity scene would hold, then runs one frame per typed line.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

Scene.Build();
string line;
for (int n = 1; (line = Console.ReadLine()) != null; n++)
{
	Scene.Step(line);
	var p = Scene.Player;
	var anim = p.GetComponent<Animator>();
	Console.WriteLine($"{n} position {(Vector2)p.transform.position} velocity {p.rigidbody2D.velocity}"
		+ $" Ground {anim.GetBool("Ground")} Crouch {anim.GetBool("Crouch")}"
		+ $" facing {(p.transform.localScale.x < 0 ? "left" : "right")} dashing {PlatformerCharacter2D.isDashing}");
}

public static class Scene
{
	public static PlatformerCharacter2D Player;
	public static PadController Pad;
	public static GoogleAdmobScrip Ad;

	static GameObject Box(string name, int layer, float x, float y, float width, float height)
	{
		var g = new GameObject(name) { layer = layer };
		g.transform.localPosition = new Vector3(x, y);
		g.AddComponent<Collider2D>().size = new Vector2(width, height);
		return g;
	}

	static void Child(GameObject parent, string name, float y)
	{
		var t = new GameObject(name).transform;
		t.parent = parent.transform;
		t.localPosition = new Vector3(0, y);
	}

	public static void Build()
	{
		Engine.Clear();
		Box("Ground", 8, 0, -.5f, 100, 1);
		// Low ceiling: the body passes under it, the standing CeilingCheck touches it.
		Box("Ceiling", 8, 3, 1.25f, 2, .5f);
		new GameObject("Main Camera").AddComponent<Camera>().transform.localPosition = new Vector3(0, 0, -10);
		var p = Box("Player", 0, 0, .5f, 1, 1);
		p.AddComponent<Rigidbody2D>();
		p.AddComponent<Animator>();
		Child(p, "GroundCheck", -.45f);
		Child(p, "CeilingCheck", .5f);
		Pad = p.AddComponent<PadController>();
		Player = p.AddComponent<PlatformerCharacter2D>();
		typeof(PlatformerCharacter2D).GetField("whatIsGround", BindingFlags.NonPublic | BindingFlags.Instance)
			.SetValue(Player, (LayerMask)(1 << 8));
		// Blank placeholders for the art and the sound.
		Player.dashEffect = new GameObject("DashEffect");
		Player.dashEffect2 = new GameObject("DashEffect2");
		Player.DashClip = new AudioClip { name = "DashClip" };
		p.AddComponent<Platformer2DUserControl>().Pad = Pad;
		Ad = new GameObject("Banner").AddComponent<GoogleAdmobScrip>();
	}

	// One frame: the words held, the pad's buttons pressed or released, the banner's buttons clicked.
	public static void Step(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		Engine.Frame(words, () =>
		{
			bool left = words.Contains("PadLeft"), right = words.Contains("PadRight");
			if (left != Pad.leftPressed) Pad.Left(left);
			if (right != Pad.rightPressed) Pad.Right(right);
			if (words.Contains("PadJump")) Pad.Jump();
			foreach (var w in words.Where(w => w.EndsWith("Banner"))) Engine.Call(Ad, w);
		});
	}
}
