/*
 * Plays the game through the start's command handler and checks what the scripts print and leave
 * in the scene. The constructor sends console output to a StringWriter, registers the scenes and
 * loads the intro, so each test reads only its own printed lines; the helpers find objects by name
 * and read their labels, sprites, slider value and position. Tests run one at a time because the
 * engine's lists, frame counter, PlayerPrefs and the console are static and shared.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts at the intro scene of the start and plays its commands, as a player types them.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Gets every line that Engine.Print writes, each prefixed with the game time, e.g. "1.02 ...".
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public GameTests(){
		// This comes before Load so that anything printed during Awake is captured; registering
		// again just overwrites the same scene builders.
		Console.SetOut(output);
		Program.Register();
		Engine.Load("intro");
	}

	/// <summary>
	/// Each command may run one or more frames. It is internal and static so SampleTests can reuse
	/// it.
	/// </summary>
	internal static void Play(params string[] commands){
		foreach (string command in commands) {
			Program.Command(command);
		}
	}

	string[] Printed(string text){
		// Matches by substring, so a shorter text also counts lines that contain a longer one.
		return output.ToString().Split('\n').Where(l => l.Contains(text)).ToArray();
	}

	static string Text(string name){
		// Find skips inactive and unlisted objects, so these helpers throw if the object is gone.
		return GameObject.Find(name).GetComponent<UILabel>().text;
	}

	static string Where(string name){
		// Vector3.ToString keeps at most two decimals per coordinate, giving strings like "(2, 2,
		// 0)".
		return GameObject.Find(name).transform.position.ToString();
	}

	static string Sprites(){
		return string.Join(" ", new[] { "LeftDirection", "MiddleDirection", "RightDirection" }.Select(n => GameObject.Find(n).GetComponent<UISprite>().spriteName));
	}

	[Fact]
	public void IntroButtonBringsUpTheGame(){
		// A wait of 1 s runs Math.Round(1 / 0.02) = 50 frames.
		Play("click introbutton", "wait 1");
		Assert.Equal("level: 1\nsteps: 0", Text("statusLabel"));
	}

	[Fact]
	public void TutorialButtonOpensTheWindowUntilLevelThree(){
		Play("click introbutton", "wait 1");
		Assert.NotNull(GameObject.Find("tutorial1"));
		Assert.False(inputstring.Instance.inputStringOpen);

		Play("click tutorialbutton");
		Assert.True(inputstring.Instance.inputStringOpen);
		Assert.Single(Printed("loadlevel"));

		Play("right", "right", "wait 12");
		// Find returning null here means the object is inactive or has been destroyed.
		Assert.Null(GameObject.Find("tutorial1"));
		Assert.NotNull(GameObject.Find("tutorial2"));
		Assert.False(inputstring.Instance.inputStringOpen);

		Play("click tutorialbutton", "up", "up", "wait 12");
		Assert.Equal(3, levelmanager.Instance.currentLevel);
		Assert.Null(GameObject.Find("tutorial2"));
		Assert.Null(GameObject.Find("tutorialbutton"));
		Assert.True(inputstring.Instance.inputStringOpen);
	}

	[Fact]
	public void WindowRecordsKeysForTenSeconds(){
		Play("click introbutton", "wait 1", "click tutorialbutton", "up", "down", "left", "right", "space", "left", "right", "wait 1");
		Assert.Equal(0.9, Countdown(), 3);
		Play("wait 8");
		Assert.Equal(0.1, Countdown(), 3);
		// 0.86 s is 43 more frames.
		Play("wait 0.86");
		Assert.False(inputstring.Instance.inputStringOpen);
		Assert.Equal(1, Countdown());
		Play("down");
		Assert.Equal(new[] { 1, 2, 3, 4, 30, 4, -1 }, inputstring.Instance.inputchain.Take(7));
	}

	[Fact]
	public void ReplayMovesOneEntryEveryHalfSecond(){
		// A wait of 9.94 s is 497 frames. The later half-second waits are 25 frames each, and each
		// one advances the replay by one entry.
		Play("click introbutton", "wait 1", "click tutorialbutton", "right", "left", "space", "right", "wait 9.94");
		Assert.Equal("(3, 2, 0)", Where("player"));
		Assert.Equal("empty right left", Sprites());
		Assert.Equal("level: 1\nsteps: 1", Text("statusLabel"));
		Play("wait 0.5");
		Assert.Equal("(2, 2, 0)", Where("player"));
		Assert.Equal("right left jumpRight", Sprites());
		Play("wait 0.5");
		Assert.Equal("(4, 2, 0)", Where("player"));
		Assert.Equal("left jumpRight empty", Sprites());
		Assert.Equal("level: 1\nsteps: 3", Text("statusLabel"));
		Play("wait 0.5");
		Assert.Equal("(4, 2, 0)", Where("playergraphics"));
	}

	/// <summary>
	/// The first level has each obstacle beside a free path; the key after the obstacle is never
	/// replayed. The last case jumps over the pit and ends its chain on a free cell.
	/// </summary>
	[Theory]
	[InlineData("wall", 1, "left", "up")]
	[InlineData("pit", 1, "down", "up")]
	[InlineData("wall1", 2, "up", "up", "left")]
	[InlineData("wall2", 2, "up", "left", "right")]
	[InlineData("wall3", 2, "up", "right", "left")]
	[InlineData("wall4", 2, "right", "down", "up")]
	[InlineData("wall5", 1, "space", "left", "right")]
	[InlineData("wall6", 2, "space", "down", "left", "right")]
	[InlineData("wall7", 2, "space", "down", "right", "left")]
	[InlineData("", 1, "space", "down")]
	public void ObstacleOrMissReloadsTheLevel(string obstacle, int steps, params string[] keys){
		Play("click introbutton", "wait 1", "click tutorialbutton");
		Play(keys);
		Play("wait 12");
		// Exactly two printed lines contain "loadlevel1".
		Assert.Equal(2, Printed("loadlevel1").Length);
		Assert.Equal("(2, 2, 0)", Where("player"));
		Assert.Equal("level: 1\nsteps: " + steps, Text("statusLabel"));
		// Only the wall and the pit are expected to play a sound; the other obstacles and a miss
		// reload silently.
		Assert.Equal(obstacle == "wall" || obstacle == "pit" ? new[] { obstacle } : new string[0], Sounds());
	}

	[Fact]
	public void GoalBringsTheNextLevel(){
		Play("click introbutton", "wait 1", "click tutorialbutton", "right", "right", "wait 12");
		Assert.Equal(new[] { "goal" }, Sounds());
		Assert.Equal("level: 2\nsteps: 2", Text("statusLabel"));
		Assert.Equal("(0, 1, 0)", Where("player"));
	}

	[Fact]
	public void LevelElevenShowsTheBestResult(){
		Play("click introbutton", "wait 1", "click tutorialbutton", "right", "right", "wait 12", "click tutorialbutton", "up", "up", "wait 12",
			"space", "right", "wait 11.5", "left", "left", "wait 12", "down", "down", "wait 12", "down", "left", "wait 12",
			"up", "left", "wait 12", "space", "down", "wait 11.5", "space", "up", "wait 11.5", "space", "left", "wait 11.5");
		// PlayerPrefs lives for the whole run, so this value is whatever was last set before this
		// read.
		Assert.Equal(16, PlayerPrefs.GetInt("steps"));
		Assert.Contains("your best result so far: 16 steps.", Text("textLabel"));
	}

	static float Countdown(){
		return GameObject.Find("Countdown").GetComponent<UISlider>().sliderValue;
	}

	string[] Sounds(){
		return Printed("sound: ").Select(l => l.Split("sound: ")[1]).ToArray();
	}
}
