/*
 * Drives the example's Scene one typed line at a time through Scene.Step and the stub engine. It
 * checks what the player script leaves behind: velocity, facing, the Animator flags, the static
 * dash flag, the spawned clones, and the sound and banner lines printed to the console.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so the tests share the static engine one at a time; each builds the scene anew.
public class JobTests
{
	PlatformerCharacter2D player;
	Animator anim;

	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every test. isDashing is
	/// static and Engine.Clear does not touch it, so it is reset here by hand.
	/// </summary>
	public JobTests()
	{
		Scene.Build();
		PlatformerCharacter2D.isDashing = false;
		player = Scene.Player;
		anim = player.GetComponent<Animator>();
	}

	void Frames(params string[] lines)
	{
		foreach (var line in lines) Scene.Step(line);
	}

	void Idle(int frames)
	{
		for (int i = 0; i < frames; i++) Scene.Step("");
	}

	Vector2 Velocity { get { return player.rigidbody2D.velocity; } }

	static string Printed(Action a)
	{
		var old = Console.Out;
		var w = new StringWriter();
		Console.SetOut(w);
		a();
		Console.SetOut(old);
		return w.ToString();
	}

	[Fact]
	public void RunFlipsAndPadOverridesKeys()
	{
		Frames("Right");
		Assert.Equal(7, Velocity.x);
		Frames("Left");
		Assert.Equal(-7, Velocity.x);
		Assert.Equal(-1, player.transform.localScale.x);
		Frames("Left PadRight");
		Assert.Equal(7, Velocity.x);
		Frames("PadLeft PadRight");
		Assert.Equal(7, Velocity.x);
	}

	[Fact]
	public void CrouchSlowsAndStaysUnderTheCeiling()
	{
		Frames("Alpha0 Left");
		Assert.True(anim.GetBool("Crouch"));
		Assert.Equal(-2.52, Velocity.x, 2);
		Frames("");
		Assert.False(anim.GetBool("Crouch"));
		// Each frame at 7 units per second moves 0.14, so 18 frames carry the player about 2.5 to
		// the right, under the ceiling box that spans x 2 to 4.
		for (int i = 0; i < 18; i++) Frames("Right");
		Frames("Alpha0", "");
		Assert.True(anim.GetBool("Crouch"));
	}

	[Fact]
	public void JumpWithOneAirJumpGivenBackOnLanding()
	{
		// The empty frame after each Jump lets the next Jump count as a new press, because
		// GetButtonDown needs the button to be absent from the previous frame.
		Frames("Jump", "");
		Assert.False(anim.GetBool("Ground"));
		Assert.Equal(7.8, Velocity.y, 2);
		Idle(10);
		Frames("Jump", "");
		Assert.Equal(7.8, Velocity.y, 2);
		Frames("Jump", "");
		Assert.True(Velocity.y < 7.5);
		for (int i = 0; i < 200 && !anim.GetBool("Ground"); i++) Idle(1);
		Idle(10);
		Frames("Jump", "", "", "", "Jump", "");
		Assert.Equal(7.8, Velocity.y, 2);
	}

	[Fact]
	public void DoubleTapDashThenCooldown()
	{
		Frames("Right", "", "Right", "Right");
		Assert.Equal(14, Velocity.x);
		Assert.True(PlatformerCharacter2D.isDashing);
		Assert.Equal(4, Engine.objects.Count(g => g.name.EndsWith("(Clone)")));
		Idle(26);
		Frames("Right", "", "Right", "Right");
		Assert.Equal(7, Velocity.x);
		Assert.False(PlatformerCharacter2D.isDashing);
		Idle(150);
		// A clone leaves Engine.objects only when its Destroy timer fires, so counting names that
		// end in (Clone) shows whether those timers ran during the 3 s of idling.
		Assert.Equal(0, Engine.objects.Count(g => g.name.EndsWith("(Clone)")));
	}

	[Fact]
	public void TapsInTwoHalfSecondWindowsGiveNoDash()
	{
		// 24 frames of 0.02 s bring the clock to 0.48 s, so the taps at 0.48 and 0.52 s fall on
		// either side of 0.5 s.
		Idle(24);
		Frames("Right", "", "Right");
		Assert.False(PlatformerCharacter2D.isDashing);
	}

	[Fact]
	public void DoubleTapInTheAirGivesNoDash()
	{
		Frames("Jump", "", "Right", "", "Right");
		Assert.False(PlatformerCharacter2D.isDashing);
	}

	[Fact]
	public void PadTapsDash()
	{
		Frames("PadRight", "", "PadRight", "PadRight");
		Assert.Equal(14, Velocity.x);
		Assert.True(PlatformerCharacter2D.isDashing);
	}

	[Fact]
	public void DashPlaysItsSoundAtTheCamera()
	{
		Assert.Contains("Sound DashClip at (0.00, 0.00, -10.00) volume 1", Printed(() => Frames("Right", "", "Right")));
	}

	[Fact]
	public void BannerButtons()
	{
		var lines = Printed(() => Frames("showBanner", "MostrarBanner", "OcultarBanner", "removeBanner")).Split('\n');
		// Substring(34) removes the prefix, which is 34 characters long, and leaves only what the
		// banner did.
		Assert.Equal(new[] { "created Banner at Top", "loaded", "hidden", "shown", "hidden", "destroyed" },
			lines.Where(l => l.StartsWith("Banner YOUR_ADMOB_BANNER_UNIT_ID: ")).Select(l => l.Substring(34)));
	}

	[Fact]
	public void MostrarBannerBeforeShowBannerThrows()
	{
		Assert.Throws<NullReferenceException>(() => Scene.Ad.MostrarBanner());
	}
}
