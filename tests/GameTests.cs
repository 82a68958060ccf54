/*
 * Checks each behaviour of scene 0 by feeding the same typed commands that the example's
 * Program.Do reads, then reading objects, components and UI clips directly. xUnit makes a new
 * GameTests per test, so the constructor rebuilds the scene each time. Time.frameCount, Time.time
 * and PlayerPrefs are static and are not reset by Program.Start, so any test that depends on them
 * either sets them first or computes its expected value from them. Input set by click, touch or ui
 * lasts for only the next frame.
 */
using System;
using System.IO;
using pumpkin.display;
using pumpkin.text;
using UnityEngine;
using Xunit;

/// <summary>Each job through scene 0 as the start builds it, driven by the start's typed commands.</summary>
public class GameTests {
	/// <summary>
	/// Setting BestScore first gives the menu a known best of 7. The GameOver test stores 8, and
	/// this line keeps that value from reaching later tests.
	/// </summary>
	public GameTests() {
		PlayerPrefs.SetInt("BestScore", 7);
		Program.Start();
	}

	static void Do(params string[] lines) {
		foreach (string line in lines) Program.Do(line);
	}

	static T Get<T>(string name) where T : class => GameObject.Find(name).GetComponent<T>();
	static Vector3 At(string name) => GameObject.Find(name).transform.position;
	static charMovement Char => Get<charMovement>("Char");
	static Rigidbody Body => Get<Rigidbody>("Char");
	static Animation Anim => Get<Animation>("Girl");
	/// <summary>
	/// Assumes the stage's first child is the menu clip. That clip exists only after a frame has
	/// run, and getChildByName searches direct children only.
	/// </summary>
	static DisplayObject Ui(string name) => ((MovieClip)MovieClipOverlayCameraBehaviour.instance.stage.children[0]).getChildByName(name);
	static string Text => ((TextField)Ui("txt")).text;

	/// <summary>
	/// The finally restores the real console even when a command throws.
	/// </summary>
	static string Output(params string[] lines) {
		TextWriter stdout = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { Do(lines); } finally { Console.SetOut(stdout); }
		return output.ToString();
	}

	/// <summary>
	/// One frame builds the UI; then a down and an up on startBtn.
	/// </summary>
	static void StartRun() => Do("frames 1", "ui down startBtn", "ui up startBtn");

	[Fact]
	public void MenuShowsBestScoreAndTheStartButtonStartsTheRun() {
		Do("frames 1", "ui enter startBtn");
		Assert.Equal("7M", Text);
		Assert.Equal(1.2f, Ui("startBtn").scaleX);
		Do("ui leave startBtn");
		Assert.Equal(1f, Ui("startBtn").scaleY);
		Assert.False(Char.isGame);
		StartRun();
		Assert.Equal(1f, Ui("startBtn").scaleX);
		Assert.True(Char.isGame);
		Assert.False(Get<Camera>("StartCamera").enabled);
		foreach (string clip in new[] { "title", "startBtn", "cover" }) Assert.False(Ui(clip).visible || Ui(clip).mouseEnabled);
		Do("ui enter startBtn");
		Assert.Equal(1f, Ui("startBtn").scaleX);
	}

	[Fact]
	public void CharRunsOnlyWhileTheRunIsOnAndNotLost() {
		Do("frames 5");
		Assert.Equal(0f, At("Char").x);
		StartRun();
		Do("frames 10");
		// Ten frames move Char by 1, so 0.1 per frame, compared to 4 decimal places.
		Assert.Equal(1f, At("Char").x, 4);
		Do("enter loseTrigger Floor1", "frames 10");
		Assert.Equal(1f, At("Char").x, 4);
	}

	[Fact]
	public void JumpAirJumpThenRefusedUntilLanding() {
		StartRun();
		Do("enter footCollider Floor1", "click", "frames 1");
		// The stub keeps velocity with no gravity, so each jump impulse adds 10: one jump gives
		// 10, and an air jump makes it 20.
		Assert.Equal(10f, Body.velocity.y);
		Do("exit footCollider Floor1", "click", "frames 1");
		Assert.Equal(20f, Body.velocity.y);
		// Neither Char nor Glass is a platform, so the test expects no grounding and no jump from
		// the touch.
		Do("place Char 0 1 0", "enter footCollider Char", "enter footCollider Glass", "touch", "frames 1");
		Assert.Equal(20f, Body.velocity.y);
		Assert.False(Get<footCollide>("footCollider").isGround);
		Do("enter footCollider Floor2", "touch", "frames 1");
		Assert.Equal(10f, Body.velocity.y);
		Do("exit footCollider Floor2", "click", "frames 1");
		Assert.Equal(20f, Body.velocity.y);
		// Two floors entered and one left still counts as grounded. The click and touch in the
		// same frame are expected to give a single jump, leaving 10.
		Do("enter footCollider Floor1", "enter footCollider Floor2", "exit footCollider Floor1", "click", "touch", "frames 1");
		Assert.Equal(10f, Body.velocity.y);
	}

	[Fact]
	public void ScoreIsOneMetreEachElevenFramesUntilLost() {
		StartRun();
		// The text shows the best score, 7M, until the eleventh frame, when it becomes 1M; 22
		// frames give 2M, and the score stays there once lost.
		Do("frames 10");
		Assert.Equal("7M", Text);
		Do("frames 1");
		Assert.Equal("1M", Text);
		Do("frames 11", "enter loseTrigger Build1", "frames 30");
		Assert.Equal("2M", Text);
	}

	[Fact]
	public void GuideShowsFadesAndHides() {
		StartRun();
		Do("frames 29");
		Assert.False(Ui("guides").visible);
		Do("frames 1");
		Assert.True(Ui("guides").visible);
		Assert.Equal(0f, Ui("guides").alpha);
		// 1.38 equals 69 × 0.02; after 80 more frames the expected alpha is 29 steps of 0.12 below
		// that.
		Do("frames 69");
		Assert.Equal(1.38f, Ui("guides").alpha, 3);
		Do("frames 80");
		Assert.Equal(1.38f - 29 * 0.12f, Ui("guides").alpha, 3);
		Do("frames 1");
		Assert.True(Ui("guides").visible);
		Do("frames 1");
		Assert.False(Ui("guides").visible);
	}

	[Fact]
	public void LoseTriggerOnAPlatformTumblesTheBody() {
		StartRun();
		// Glass has the Untagged tag, so only the Platform-tagged FarBuild is expected to set
		// isLose.
		Do("enter loseTrigger Glass", "frames 1");
		Assert.False(Char.isLose);
		Do("enter loseTrigger FarBuild", "frames 2");
		Assert.True(Char.isLose);
		Assert.Equal(20f, Body.torque.z);
		Assert.Equal(RigidbodyConstraints.None, Body.constraints);
	}

	[Fact]
	public void GameOverStoresABeatenBestScoreAndBringsBackTheMenu() {
		StartRun();
		// 88 frames give 8 (88 / 11), which beats the best of 7. isGameOver is set by the trigger
		// message itself; the next frame stores the score and clears the flag, and the one after
		// shows the menu.
		Do("frames 88", "enter gameOverTrig Glass", "frames 1");
		Assert.False(Get<GameOverTrig>("gameOverTrig").isGameOver);
		Do("enter gameOverTrig Char");
		Assert.True(Get<GameOverTrig>("gameOverTrig").isGameOver);
		Do("frames 1");
		Assert.Equal(8, PlayerPrefs.GetInt("BestScore"));
		Assert.False(Get<GameOverTrig>("gameOverTrig").isGameOver);
		Do("frames 1");
		Assert.Equal("8M", Text);
		Assert.True(Ui("startBtn").visible);
		StartRun();
		// Eleven frames score only 1, so the stored best of 8 is kept.
		Do("frames 11", "enter gameOverTrig Char", "frames 2");
		Assert.Equal("8M", Text);
	}

	[Fact]
	public void AnimationFollowsTheCharState() {
		Do("frames 1");
		Assert.True(Anim.IsPlaying("standing"));
		Assert.Equal(1.5f, Anim["run"].speed);
		StartRun();
		Do("frames 1");
		Assert.True(Anim.IsPlaying("jump"));
		Do("enter footCollider Floor1", "frames 1");
		Assert.True(Anim.IsPlaying("run"));
		Do("enter loseTrigger Floor1", "frames 1");
		Assert.True(Anim.IsPlaying("fall"));
		// Transform.LookAt wraps degrees into 0 to 360, so a yaw of -5.71°, which Atan2 gives for
		// dx -1 and dz 10, reads 354.29.
		Assert.Equal(354.29f, Get<Camera>("GameCamera").transform.eulerAngles.y, 2);
	}

	[Fact]
	public void CameraAndGameOverTriggerFollowChar() {
		// The camera is expected at Char + (1, 0, -10), with its y held between -1 and 6 (6.5
		// gives 6, -4 gives -1).
		Do("place Char 10 3 0", "frames 1");
		Assert.Equal(new Vector3(11f, 3f, -10f), At("GameCamera"));
		Assert.Equal(new Vector3(12f, -10f, 0f), At("gameOverTrig"));
		Do("place Char 10 6.5 0", "frames 1");
		Assert.Equal(6f, At("GameCamera").y);
		Do("place Char 10 -4 0", "frames 1");
		Assert.Equal(-1f, At("GameCamera").y);
	}

	[Fact]
	public void FloorsAndBuildingsLeapfrog() {
		// With Char at 521, the first frame moves Floor1 by 798, Build1 and Build3 by 400, and
		// FarBuild to 671. Floor2 and Build4 follow one frame later.
		Do("place Char 521 1 0", "frames 1");
		Assert.Equal(new[] { 798f, 399f, 400f, 200f, 500f, 300f, 671f }, Xs());
		Do("frames 1");
		Assert.Equal(new[] { 798f, 1197f, 400f, 200f, 500f, 700f, 671f }, Xs());
	}

	static float[] Xs() => Array.ConvertAll(new[] { "Floor1", "Floor2", "Build1", "Build2", "Build3", "Build4", "FarBuild" }, n => At(n).x);

	[Fact]
	public void GlassBreaksOnThePlayerAndComesBack() {
		// Floor1 leaves the glass whole; Char breaks it and places the shards at the glass. The
		// glass is expected back on the 41st frame.
		Do("enter Glass Floor1");
		Assert.True(Get<Renderer>("Glass").enabled);
		Do("enter Glass Char");
		Assert.False(Get<Renderer>("Glass").enabled);
		Assert.True(GameObject.Find("GlassShards").particleEmitter.emit);
		Assert.Equal(At("Glass"), At("GlassShards"));
		Do("frames 40");
		Assert.False(Get<Renderer>("Glass").enabled);
		Do("frames 1");
		Assert.True(Get<Renderer>("Glass").enabled);
		Assert.False(GameObject.Find("GlassShards").particleEmitter.emit);
	}

	[Fact]
	public void BackgroundScrollsWithTime() {
		// Time.time carries over from earlier tests, so the expected offset is computed from it.
		Do("frames 3");
		Assert.Equal(Time.time * 0.1f, Get<Renderer>("Background").material.GetTextureOffset("_MainTex").x);
	}

	[Fact]
	public void MenuCachesAndShowsTheInterstitial() {
		Assert.StartsWith("Chartboost.cacheInterstitial: Main Menu\nChartboost.showInterstitial: Main Menu\n", Output("frames 1"));
	}

	[Fact]
	public void AWrongCommandGetsOneLineAndTheRunGoesOn() {
		// An unknown word, a missing object and a non-number each print one line and no state.
		Assert.Equal(3, Output("jump", "enter Nobody Char", "frames x").Split('\n', StringSplitOptions.RemoveEmptyEntries).Length);
		Do("frames 1");
		Assert.Equal("7M", Text);
	}
}
