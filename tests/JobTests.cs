/*
 * Runs the program through Host.Start and Host.Run as a player would type it, and checks the
 * printed screen, reading or setting live objects through GameObject.Find where the print is not
 * enough. Play starts over at level 0, while More carries on in the same state; each returns only
 * what the last command printed. The engine's state is static and shared, so a new Play leaves the
 * previous test's objects running for one frame before the menu is built and the scene is cleared.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test starts the program at level 0 and types its commands as a player would.
public class JobTests
{
	/// <summary>
	/// Play! opens the trivia, skip jumps to question one, skip again goes to the geo page and &gt;
	/// loads the boats.
	/// </summary>
	static readonly string[] toRace = { "click Play!", "click skip", "click skip", "click >" };

	static StringWriter screen;

	static string Play(params string[] commands)
	{
		// A fresh writer for each command keeps only the last command's print.
		Console.SetOut(screen = new StringWriter());
		Host.Start();
		return More(commands);
	}

	// Goes on typing; returns what the last command printed.
	static string More(params string[] commands)
	{
		foreach (string command in commands)
		{
			Console.SetOut(screen = new StringWriter());
			Host.Run(command);
		}
		return screen.ToString();
	}

	static string Race(params string[] commands) => Play(toRace.Concat(commands).ToArray());

	/// <summary>
	/// Looked up on each use, since every level load builds new objects.
	/// </summary>
	static Transform Boat => GameObject.Find("Boat").transform;

	[Fact]
	public void MainMenuDrawsItsButtonsAndPlayLoadsTrivia()
	{
		string menu = Play();
		Assert.Contains("Box \"Unlocking Porto\"", menu);
		foreach (string button in new[] { "Play!", "High Scores", "More Info", "Game Options" })
			Assert.Contains($"Button \"{button}\"", menu);
		Assert.Contains("level L1 - Trivia", More("click Play!"));
	}

	[Theory]
	[InlineData("High Scores", "High Scores")]
	[InlineData("More Info", "More Info")]
	[InlineData("Game Options", "Options")]
	public void MenuPageShowsItsTitleAndGoesBack(string button, string title)
	{
		Assert.Contains($"Label \"{title}\"", Play("click " + button));
		Assert.Contains("Button \"Play!\"", More("click <"));
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(3)]
	[InlineData(4)]
	public void EscapeQuitsFromEveryLevel(int levelsOn)
	{
		// Taking 0, 1, 3 or 4 of the clicks leaves the player on the menu, trivia, geo or boats;
		// after escape the whole print is "quit".
		Assert.Equal("quit\n", Play(toRace.Take(levelsOn).Append("press escape").ToArray()));
	}

	[Fact]
	public void TriviaIntroStepsThroughToQuestionOneOrSkipsThere()
	{
		// Its width and height match the 1280 by 720 screen set in Host.Start.
		Assert.Contains("texture intro1 inset (-641, -361, 1280, 720)", Play("click Play!", "click >"));
		foreach (string page in new[] { "intro2", "intro3", "intro4" })
			Assert.Contains("texture " + page, More("click >"));
		More("click >");
		Assert.Contains("texture Q1bg", More("wait 1"));
		Assert.Contains("Button \"Douro\"", Play("click Play!", "click skip"));
		foreach (string state in new[] { "", "Q4" })
		{
			// The state is set by hand: an empty state and Q4 both show intro1 again after one
			// frame.
			GameObject.Find("Trivia").GetComponent<TriviaScript>().state = state;
			Assert.Contains("texture intro1", More("wait 1"));
		}
	}

	[Theory]
	[InlineData("Mondego", "Q11")]
	[InlineData("Tagus", "Q12")]
	[InlineData("Douro", "Q13")]
	public void QuestionOneAnswerShowsItsPicture(string answer, string picture)
	{
		string shown = Play("click Play!", "click skip", "click " + answer);
		Assert.Contains("texture " + picture, shown);
		Assert.DoesNotContain("Label", shown);
	}

	[Fact]
	public void QuestionsSkipToGeoWhichStretchesItsBackgroundAndGoesOnToTheRace()
	{
		string question = Play("click Play!", "click skip");
		Assert.Contains("Label \"What is the name of the river", question);
		foreach (string state in new[] { "Q2", "Q3" })
		{
			GameObject.Find("Trivia").GetComponent<TriviaScript>().state = state;
			Assert.Contains($"texture {state}bg", More("wait 1"));
		}
		Assert.Contains("texture geo inset (-641, -361, 1280, 720)", More("click skip"));
		Assert.Contains("level L3 - Boats", More("click >"));
	}

	[Fact]
	public void BoatSetsOffAfterTwoSecondsSteersAndSpeedsUp()
	{
		// 100 frames of 0.02 s, two seconds, leave the boat at z 0; the next frame moves it 100 ×
		// 0.02 = 2.
		Race("wait 100");
		Assert.Equal(0, Boat.position.z);
		More("wait 1");
		Assert.Equal(2, Boat.position.z, 3);
		Assert.Contains("\n0.1", More("hold d 10"));
		// Angles read back in 0 to 360, so a negative lean reads past 180, as −5 reads 355.
		Assert.True(Boat.position.x > 5 && Boat.localEulerAngles.z > 180);
		More("hold a 20");
		Assert.True(Boat.position.x < -5);
		BoatController boat = GameObject.Find("Boat").GetComponent<BoatController>();
		More("hold space 1");
		Assert.Equal(500, boat.speed);
		More("wait 1");
		Assert.Equal(100, boat.speed);
		Boat.position = new Vector3(-100, 16, Boat.position.z);
		More("wait 50");
		// Moved off to the side and above, after 50 frames it is back near y 15.1 and heading a
		// few degrees toward +x, back toward the mark at x 0.
		Assert.Equal(15.1f, Boat.position.y, 0.05f);
		Assert.InRange(Boat.localEulerAngles.y, 1, 5);
	}

	[Theory]
	[InlineData(1.5f)]
	[InlineData(358.5f)]
	public void ModelLeanEasesBackOnEitherSideOfZero(float lean)
	{
		Race();
		Transform model = GameObject.Find("Rabelo").transform;
		model.localEulerAngles = new Vector3(0, lean, 0);
		More("wait 1");
		// 1.5 and 358.5 are the same lean on either side of 0; the minimum measures the distance
		// to 0 across the wrap.
		Assert.True(Math.Min(model.localEulerAngles.y, 360 - model.localEulerAngles.y) < 0.01f);
	}

	[Theory]
	[InlineData(300, -1)]
	[InlineData(980, 1)]
	[InlineData(640, 0)]
	public void TouchSteersByTheHalfOfTheScreen(float x, int side)
	{
		// One frame past the two-second start, so the boat is moving; x 300 is in the left half of
		// 1280, 980 in the right and 640 exactly in the middle.
		Race("wait 101");
		More($"touch {x} 10");
		Assert.Equal(side, Math.Sign(Boat.position.x));
	}

	[Fact]
	public void BarrelAddsTenAndRockTakesTenThrowingOffAFallingBarrel()
	{
		string barrel = Race("wait 200");
		Assert.Contains("SCORE: 10", barrel);
		// Only one of the two barrels is still printed once the score rises; a copy, printed as
		// "Barrel(Clone) at", would not match this split.
		Assert.Single(barrel.Split("Barrel at").Skip(1));
		// Steering right for 30 frames takes the boat past x 15 into the rock at x 30. That costs
		// the ten back and throws off a half-size barrel copy, which falls below y 15.
		string rock = More("hold d 30", "wait 95");
		Assert.Contains("sound: rockCrash", rock);
		Assert.Contains("SCORE: 0", rock);
		Assert.Contains("scale (0.5, 0.5, 0.5)", rock);
		Assert.True(GameObject.Find("Barrel(Clone)").transform.position.y < 15);
		Assert.DoesNotContain("Barrel(Clone)", More("wait 100"));
	}

	[Fact]
	public void CollisionStopsTheDriveUntilTheBoatIsClear()
	{
		Race("wait 200", "hold d 30", "wait 95");
		float z = Boat.position.z;
		More("hold space 5");
		// While blocked, five frames of space move it only 10, the normal 100 × 0.02 × 5; once
		// clear, the same five frames cover over 30.
		Assert.Equal(z + 10, Boat.position.z, 0.1f);
		More("wait 20");
		z = Boat.position.z;
		More("hold space 5");
		Assert.True(Boat.position.z - z > 30);
	}

	[Fact]
	public void EndlineFinishesTheRace()
	{
		Vector3 camera = new Vector3(0, 40, -60);
		Assert.Contains("SCORE: 20\" (530, 0.1,", Race("wait 400"));
		string finish = More("wait 100");
		// The score label sits near the top during the race and moves to (530, 260) once the line
		// is crossed.
		Assert.Contains("Label \"SCORE: 20\" (530, 260, 220, 100)", finish);
		Assert.True(GameObject.Find("Boat").rigidbody.velocity.magnitude < 20);
		Assert.NotEqual(camera, GameObject.Find("Camera").transform.position);
		Assert.Contains("level Main Menu", More("click Back"));
	}

	[Fact]
	public void WaterMovesUntilStoppedAndBarrelsSpinInPlace()
	{
		Race("wait 10");
		Transform water = GameObject.Find("Water").transform, barrel = GameObject.Find("Barrel").transform;
		Vector3 place = barrel.position, scale = water.localScale, turn = water.localEulerAngles, spin = barrel.localEulerAngles;
		More("wait 10");
		Assert.NotEqual(scale, water.localScale);
		Assert.NotEqual(turn, water.localEulerAngles);
		Assert.NotEqual(spin, barrel.localEulerAngles);
		Assert.Equal(place, barrel.position);
		// The message reaches the Waves script, after which the scale holds still.
		water.SendMessage("Stop");
		scale = water.localScale;
		More("wait 10");
		Assert.Equal(scale, water.localScale);
	}
}
