using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class: the stand-in's state is static.
public class JobTests
{
	Playercontrol player;

	public JobTests()
	{
		PlayerPrefs.SetFloat("bestScore", 0);
		player = Example.Build();
	}

	void Play(string input)
	{
		Example.Play(player, input, TextWriter.Null);
	}

	static Sperm[] Sperms()
	{
		return GameObject.FindGameObjectsWithTag("Sperm").Select(g => g.GetComponent<Sperm>()).ToArray();
	}

	[Fact]
	public void FirstPressStartsTheRun()
	{
		Play("..");
		Assert.Equal(0, player.transform.position.y);
		Play("^");
		Assert.False(player.text1.enabled || player.text2.enabled || player.text3.enabled || player.line.enabled);
		Assert.True(player.spermController.started && player.veinController.started && player.points.started);
		Assert.True(player.uVOffsetLoop.doOffset && player.trail.emit);
	}

	[Fact]
	public void HoldingPushesUpToTheCapAndLettingGoPushesDown()
	{
		Play("^^^^^^^^^^");
		float speed = player.rigidbody.velocity.y;
		// Ten held tenths, one second, are expected to reach the cap, allowing up to 0.2 above it.
		Assert.InRange(speed, player.maxPosVertSpeed, player.maxPosVertSpeed + 0.2f);
		Play(".");
		// One released tenth is five 0.02 s steps, so the expected drop is negVerticalSpeed × 0.1.
		Assert.Equal(speed - player.negVerticalSpeed * 0.1f, player.rigidbody.velocity.y, 3);
	}

	[Fact]
	public void TouchingAWallEndsTheRunAndHaltsEverything()
	{
		// Fourteen held tenths are expected to carry the player into the upper wall at
		// verticalLimit + 1.
		Play("^^^^^^^^^^^^^^");
		Assert.False(player.points.started || player.veinController.started || player.spermController.started);
		Assert.Equal("Best " + player.points.GetPoints(), player.best.guiText.text);
		Assert.Equal(player.spermController.startRate, player.spermController.spawnInterval);
		Sperm sperm = Assert.Single(Sperms());
		Assert.Equal(0, sperm.horizontalSpeed);
		Assert.False(sperm.uVOffsetLoop.doOffset || player.uVOffsetLoop.doOffset || player.trail.emit);
		Assert.Equal(0, player.rigidbody.velocity.y);
		float y = player.transform.position.y;
		Play("^^");
		Assert.Equal(y, player.transform.position.y);
	}

	[Theory]
	[InlineData("Sperm")]
	[InlineData("Tubecollider")]
	public void TouchingASpermOrTheTubeEndsTheRun(string tag)
	{
		Play("^");
		((GameObject)Object.Instantiate(player.spermController.sperm, player.transform.position, new Quaternion())).tag = tag;
		// The copy sits on the player, so this tenth's first step finds the overlap; its trigger
		// collider makes that an OnTriggerEnter call.
		Play(".");
		Assert.False(player.points.started);
	}

	[Fact]
	public void ASecondAfterDeathThePlayerComesBackReady()
	{
		// Fourteen held tenths end the run, then twelve released tenths add 1.2 s, after which the
		// player is expected back at its start and ready.
		Play("^^^^^^^^^^^^^^............");
		Assert.True(player.text1.enabled && player.line.enabled && player.uVOffsetLoop.doOffset);
		Assert.Equal(0, player.transform.position.y);
		Assert.Equal("Points 0", player.points.guiText.text);
		Assert.Equal(player.veinController.leftStart.x, player.veinController.veinLeft.position.x);
		Assert.Empty(Sperms());
		Play("^");
		Assert.True(player.points.started);
	}

	[Fact]
	public void PointsCount25ASecondUntilHaltedAndRestartAtZero()
	{
		// One pressed and nine released tenths make one second, so 25 is the expected count at 25
		// points a second.
		Play("^.........");
		Assert.Equal("Points 25", player.points.guiText.text);
		player.points.Halt();
		Play(".");
		Assert.Equal(25, player.points.GetPoints());
		player.points.Restart();
		Assert.Equal("Points 0", player.points.guiText.text);
	}

	[Fact]
	public void BestScoreIsReadAtStartAndOnlyAHigherOneIsShownAndSaved()
	{
		Play(".");
		Assert.Equal("", player.best.guiText.text);
		PlayerPrefs.SetFloat("bestScore", 40);
		player = Example.Build();
		Play(".");
		Assert.Equal("Best 40", player.best.guiText.text);
		player.best.SetPoints(30);
		Assert.Equal("Best 40", player.best.guiText.text);
		Assert.Equal(40, PlayerPrefs.GetFloat("bestScore"));
		player.best.SetPoints(50);
		Assert.Equal(50, PlayerPrefs.GetFloat("bestScore"));
	}

	[Fact]
	public void SpermSpawnBetweenThePointsAtAShrinkingIntervalUntilRestart()
	{
		SpermController spawner = player.spermController;
		Play("^.^.^.^.^.^");
		Vector3 at = Assert.Single(Sperms()).sperm.position;
		Assert.InRange(at.x, spawner.upperPoint.position.x - 1, spawner.upperPoint.position.x);
		Assert.InRange(at.y, spawner.lowerPoint.position.y, spawner.upperPoint.position.y);
		Assert.True(spawner.spawnInterval < spawner.startRate);
		// Forcing the minimum and then playing on shows that the interval is not pushed below it.
		spawner.SetRate(spawner.minSpawnInterval);
		Play(".");
		Assert.Equal(spawner.minSpawnInterval, spawner.spawnInterval);
		spawner.Restart();
		Play("^.^.^.^.^.^.^.");
		Assert.Single(Sperms());
	}

	[Fact]
	public void SpermSwimLeftAndDiePastTheirLimit()
	{
		// After one tenth the expected x is 10 − speed × 0.1, for example 9.5 at a speed of 5.
		player.spermController.MakeSpermAt(new Vector3(10, 3, 0));
		Play(".");
		Sperm sperm = Assert.Single(Sperms());
		Assert.InRange(sperm.horizontalSpeed, 3, 8);
		Assert.Equal(10 - sperm.horizontalSpeed * 0.1f, sperm.sperm.position.x, 3);
		sperm.ChangePos(new Vector3(sperm.xToDieAt + 0.01f, 3, 0));
		Play(".");
		Assert.Empty(Sperms());
	}

	[Fact]
	public void VeinsScrollWhileStartedAndWrapBehindTheSegmentBefore()
	{
		VeinController veins = player.veinController;
		Play("^");
		// Build sets horizontalSpeed to 10, so one tenth is expected to move the left segment 1
		// unit.
		Assert.Equal(veins.leftStart.x - veins.horizontalSpeed * 0.1f, veins.veinLeft.position.x, 3);
		veins.veinLeft.position = new Vector3(veins.leftLimit, 0, 0);
		Play("^");
		Assert.Equal(veins.veinRight.position.x + veins.rightStart.x, veins.veinLeft.position.x, 3);
		veins.Halt();
		float x = veins.veinMiddle.position.x;
		Play("^");
		Assert.Equal(x, veins.veinMiddle.position.x);
	}

	[Fact]
	public void SpriteStepsAThirdAFrameAndWrapsAfterNine()
	{
		// With offsetTime at 0 the sprite advances on each step. Five steps are expected to land
		// at (2/3, 1/3) on a three-by-three grid of thirds. The paused step keeps that offset, and
		// four more steps make nine, which is expected to land back at (0, 0).
		player.uVOffsetLoop.offsetTime = 0;
		Play("^");
		Material material = player.renderer.material;
		Assert.Equal(2 / 3f, material.mainTextureOffset.x, 3);
		Assert.Equal(1 / 3f, material.mainTextureOffset.y, 3);
		player.uVOffsetLoop.changeDoOffset(false);
		Engine.Step(0.02f);
		Assert.Equal(2 / 3f, material.mainTextureOffset.x, 3);
		player.uVOffsetLoop.changeDoOffset(true);
		for (int i = 0; i < 4; i++)
			Engine.Step(0.02f);
		Assert.Equal(0, material.mainTextureOffset.x + material.mainTextureOffset.y);
	}

	[Fact]
	public void CameraTurnsTheScreenAndHandsOnToThePlayer()
	{
		Screen.orientation = ScreenOrientation.Portrait;
		Play("^^");
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
		Cam cam = GameObject.FindGameObjectsWithTag("MainCamera")[0].GetComponent<Cam>();
		cam.resurrect();
		Assert.Equal(0, player.transform.position.y);
		cam.restart();
		Assert.False(player.started);
	}
}
