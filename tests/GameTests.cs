/*
 * Drives the game through Example.Load and Example.Execute, using the same commands as standard
 * input. Each test checks either the lines those commands print or the state of named scene
 * objects afterwards. The constructor reloads the scene, which clears the static Engine state, so
 * tests do not see each other's objects, keys or time. That shared static state is also why
 * parallel runs are turned off. Time is counted in steps of 0.02 s, so "step 130" is 2.6 s of game
 * time and "step 150" is 3 s.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scene is shared state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each thing the game does, each on a fresh load of the example's scene and driven by
/// the example's own commands, with the branches that it rests on.
/// </summary>
public class GameTests {

	/// <summary>
	/// xUnit builds a new instance for each test, so every test runs on a freshly loaded scene that
	/// has already had Load's one step.
	/// </summary>
	public GameTests() => Example.Load();

	/// <summary>Runs the commands and returns what they printed, a line each.</summary>
	static string[] Run(params string[] commands) {
		// Commands go to Example.Execute directly, not through Main's catch, so a failing command
		// throws into the test; the finally restores the console either way.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { foreach (string command in commands) Example.Execute(command); }
		finally { Console.SetOut(console); }
		return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
	}

	/// <summary>
	/// Gives null for a missing object, unlike Example's Find, which throws; the Assert.Null checks
	/// rely on that.
	/// </summary>
	static GameObject Find(string name) => GameObject.Find(name);

	static Color ColorOf(string name) => Find(name).renderer.material.color;

	/// <summary>
	/// Looked up on each use, since every Load builds a new ScriptObject.
	/// </summary>
	static MainScript Main => Find("ScriptObject").GetComponent<MainScript>();

	[Fact]
	public void CountdownStartsPlay() {
		Assert.Equal(new[] { "sound CountAudio", "sound CountAudio", "sound CountAudio" },
			Run("call ScriptObject CountScript TriggerFunction", "step 130"));
		// Load placed the "3" at y 2.6, so by this point it has risen 6.8.
		Assert.Equal(9.4f, Find("3").transform.position.y, 0.1f);
		Assert.Equal(1, Main.CurrentHit);
		float peak = 0;
		// Sampled over 20 steps (0.4 s) because ScaleSp keeps the cubes grown for only 0.2 s, and
		// a single reading could fall outside that window.
		for (int i = 0; i < 20; i++) {
			Run("step");
			peak = Math.Max(peak, Find("Cube1").transform.localScale.x);
		}
		Assert.True(peak > 1.03f);
		Assert.Equal(new[] { "sound LastBeepAudio" }, Run("step 100"));
		// Load placed NumbersTrail at x 0, so after one hit it has moved one unit to the left.
		Assert.Equal(-1, Find("NumbersTrail").transform.position.x, 0.001f);
		// Load creates only nn0 to nn3, so nn4 must have been added by the trail's move.
		Assert.Equal("4", Find("nn4").GetComponent<TextMesh>().text);
		Assert.True(Find("nn3").renderer.enabled);
		Assert.True(Find("Cube1").transform.localScale.x < 1.01f);
		Assert.All(new[] { "3", "2", "1", "Fade", "Mask box 3", "Mask box 4" }, name => Assert.False(Find(name).renderer.enabled));
	}

	[Fact]
	public void FourQuarterTurnsComeBackToZero() {
		Color baseColor = ColorOf("Cube1");
		foreach (float angle in new[] { 90f, 180, 270, 0 }) {
			Assert.Equal(new[] { "sound RotateAudio" }, Run("call Cube1 CubeScript Rotation 0", "step 20"));
			// Exact comparison works because the stub keeps wrapped Euler angles, so the fourth
			// turn reads 0, not 360.
			Assert.Equal(angle, Find("Cube1").transform.eulerAngles.y);
			Assert.Equal(baseColor, ColorOf("Cube1"));
			Assert.Equal(0, Main.MoveSpeed, 0.001f);
		}
		Assert.Equal(new[] { "sound RotateFastAudio" }, Run("call Cube2 CubeScript Rotation 0.1", "step 5"));
		Assert.True(ColorOf("Cube2").b > baseColor.b);
	}

	[Fact]
	public void CubeTurnsToAnAngle() {
		Run("call Cube1 CubeScript RotateRight 0 180 0", "step 30");
		Assert.Equal(180, Find("Cube1").transform.eulerAngles.y);
		// A turn to 360 ends at 0, so a quarter turn after it is not held back.
		Run("call Cube1 CubeScript RotateRight 0 360 0", "step 30", "call Cube1 CubeScript Rotation 0", "step 20");
		Assert.Equal(90, Find("Cube1").transform.eulerAngles.y);
	}

	[Fact]
	public void CubeBounces() {
		Run("call Cube1 CubeScript ScaleUp", "step 10");
		Assert.True(Find("Cube1").transform.localScale.x > 1.03f);
		Run("call Cube1 CubeScript ScaleDown", "step 10");
		Assert.True(Find("Cube1").transform.localScale.x < 1);
	}

	[Fact]
	public void HintFlashesAfterThreeSeconds() {
		Color baseColor = ColorOf("Cube3");
		// 140 steps is 2.8 s, which is short of the 3 s the flash waits for; the next 15 steps
		// cross it.
		Assert.Equal(new[] { "sound HintAudio" }, Run("call Cube3 CubeScript HintAlert", "step 140"));
		Assert.Equal(baseColor, ColorOf("Cube3"));
		Assert.Equal(new[] { "sound HintAudio" }, Run("step 15"));
		Assert.True(ColorOf("Cube3").r > baseColor.r && ColorOf("Cube3").b < baseColor.b);
		Run("step 10");
		Assert.Equal(baseColor, ColorOf("Cube3"));
	}

	[Fact]
	public void ErrorFlashes() {
		Color baseColor = ColorOf("Cube2");
		Assert.Equal(new[] { "sound ErrorAudio" }, Run("call Cube2 CubeScript ErrorAlert", "step 10"));
		Assert.True(ColorOf("Cube2").r > ColorOf("Cube2").g);
		Run("step 15");
		Assert.Equal(baseColor, ColorOf("Cube2"));
	}

	[Fact]
	public void GameOverBannersSlideInAndApart() {
		Run("call ScriptObject GameOverScipt TriggerFunction", "step 60");
		Assert.Equal(1, ColorOf("GO1").a);
		Assert.Equal(8.1f, Find("GO1").transform.position.x, 0.05f);
		Assert.Equal(8.1f, Find("GO2").transform.position.x, 0.05f);
		Run("step 100");
		Assert.True(Find("GO1").transform.position.x < 3 && Find("GO2").transform.position.x > 12);
		Run("call ScriptObject GameOverScipt Reset");
		Assert.Equal(13, Find("GO1").transform.position.x);
		Assert.Equal(3, Find("GO2").transform.position.x);
		Assert.Equal(0, ColorOf("GO2").a);
	}

	[Fact]
	public void NumberTrailMovesOneHitAtATime() {
		Run("call ScriptObject MainScript MoveNumberBuffer", "step 10");
		// MoveNumberBuffer passes the move on only when MoveDone is true, and no nn4 appears, so
		// MoveDone is not yet set here.
		Assert.Null(Find("nn4"));
		Run("call ScriptObject NumbersScript MoveNumber 1 0.2", "step 10");
		Assert.Equal(-1, Find("NumbersTrail").transform.position.x, 0.001f);
		Assert.Equal("4", Find("nn4").GetComponent<TextMesh>().text);
		Assert.Equal(Find("nn3").transform.position.x + 1, Find("nn4").transform.position.x, 0.001f);
		// nn0 fades as it falls one, two and three behind.
		Assert.Equal(0.6f, ColorOf("nn0").a);
		// Each further hit gets 4 steps (0.08 s); nn0's alpha is checked only while it is two and
		// three behind.
		for (int hit = 2; hit <= 48; hit++) {
			Run($"call ScriptObject NumbersScript MoveNumber {hit} 0.2", "step 4");
			if (hit <= 3) Assert.Equal(hit == 2 ? 0.2f : 0.1f, ColorOf("nn0").a, 0.001f);
		}
		Assert.Null(Find("nn44"));
		Assert.NotNull(Find("nn45"));
		Assert.NotNull(Find("nn3"));
		Assert.NotEqual(0, ColorOf("nn50").a);
		Assert.Equal(0, ColorOf("nn51").a);
		Run("call ScriptObject NumbersScript Reset");
		Assert.Equal(new[] { 1, 0.8f, 0.4f, 0.2f }, Enumerable.Range(0, 4).Select(i => ColorOf("nn" + i).a));
	}

	[Fact]
	public void EachSoundPlaysItsOwnClip() {
		string[] methods = { "DigitalSound", "DigitalSoundFull", "LogoSound", "FinishSound", "LastBeepSound", "ErrorSound",
			"RotateSound", "RotateFastSound", "HintSound", "SortSound", "CountSound", "KeyboardSound", "GameOverSound", "TimesupSound" };
		// Load named every clip after its field, so the printed names must follow the order that
		// GetFields returns.
		Assert.Equal(typeof(AudioScript).GetFields().Where(clip => clip.FieldType == typeof(AudioClip)).Select(clip => "sound " + clip.Name),
			Run(methods.Select(method => "call ScriptObject AudioScript " + method).ToArray()));
		// The stub's PlayOneShot prints nothing for a null clip.
		Find("ScriptObject").GetComponent<AudioScript>().HintAudio = null;
		Assert.Empty(Run("call ScriptObject AudioScript HintSound"));
	}

	[Fact]
	public void UrlButtonOpensTheKeyboard() {
		Assert.Equal(new[] { "button 0 300 200 32 http://www.unity3d.com", "label 0 370 40 20 http://www.unity3d.com" }, Run("show"));
		// The point 10, 310 lies inside the button's rectangle, which spans x 0 to 200 and y 300
		// to 332.
		Assert.Equal(new[] { "keyboard http://www.unity3d.com URL" }, Run("click 10 310", "step"));
		Assert.EndsWith("a", Run("key A", "step", "show")[0]);
	}

	[Fact]
	public void EscapeQuitsOnlyAfterThreeSeconds() {
		// Pressing Escape right after load prints nothing; after 150 more steps (3 s), it prints
		// quit and sets Engine.Quit.
		Assert.Empty(Run("key Escape", "step"));
		Run("step 150");
		Assert.Equal(new[] { "quit" }, Run("key Escape", "step"));
		Assert.True(Engine.Quit);
	}
}
