// The start: does the host's part for the scripts. It registers the scenes that they expect, loads
// the first one and runs the frame loop on the commands read from standard input.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// The ten boards, a row of cells between slashes, top row first: S start, G goal, # wall, 1 to 7
	/// wall1 to wall7, O pit, . nothing.
	/// </summary>
	static readonly string[] maps = { "..1../.2.3./5#S.G/..O4./.6.7.", "G/./S/O", "1SOG", "G.S2", "S3/./G", "4S/G.", "G./5S", "S6/O./G.", "G7/O./S.", "GOS" };

	public static void Main(string[] args){
		Register();
		Engine.Load(args.Length > 0 ? args[0] : "intro");
		for (string line = Console.ReadLine(); line != null; line = Console.ReadLine()) {
			Command(line);
		}
	}

	public static void Register(){
		Engine.Register("intro", () => new GameObject("introbutton").AddComponent<introbutton>());
		Engine.Register("level1", Game);
		Engine.Register("exitscene", () => {
			new GameObject("textLabel").AddComponent<UILabel>();
			new GameObject("exitcountlabel").AddComponent<exitcountlabel>();
		});
		Engine.Register("samples", () => {
			GameObject container = new GameObject("container");
			container.AddComponent<RotateSample>();
			GameObject cube = new GameObject("cube");
			cube.transform.parent = container.transform;
			cube.AddComponent<MoveSample>();
			new GameObject("info").AddComponent<SampleInfo>();
		});
	}

	static void Game(){
		new GameObject("spielfeld");
		GameObject player = new GameObject("player");
		player.AddComponent<BoxCollider>();
		player.AddComponent<inputstring>();
		new GameObject("playergraphics");
		foreach (string name in new[] { "LeftDirection", "MiddleDirection", "RightDirection" }) {
			new GameObject(name).AddComponent<UISprite>();
		}
		new GameObject("Countdown").AddComponent<UISlider>().sliderValue = 1;
		new GameObject("statusLabel").AddComponent<UILabel>();
		GameObject tutorial1 = new GameObject("tutorial1"), tutorial2 = new GameObject("tutorial2");
		tutorial1.SetActive(false);
		tutorial2.SetActive(false);
		GameObject tutorialbutton = new GameObject("tutorialbutton");
		tutorialbutton.AddComponent<resetandstartnew>();
		new GameObject("numbers").AddComponent<numbersToTrack>();
		levelmanager manager = new GameObject("levelmanager").AddComponent<levelmanager>();
		manager.tutorial1 = tutorial1;
		manager.tutorial2 = tutorial2;
		manager.tutorialbutton = tutorialbutton;
		for (int i = 0; i < maps.Length; i++) {
			typeof(levelmanager).GetField("level" + (i + 1)).SetValue(manager, Board("level" + (i + 1), maps[i]));
		}
	}

	static GameObject Board(string name, string map){
		GameObject board = new GameObject(name);
		string[] rows = map.Split('/');
		for (int row = 0; row < rows.Length; row++) {
			for (int column = 0; column < rows[row].Length; column++) {
				char cell = rows[row][column];
				if (cell == '.') {
					continue;
				}
				GameObject part = new GameObject(cell == 'S' ? "start" : cell == 'G' ? "goal" : cell == '#' ? "wall" : cell == 'O' ? "pit" : "wall" + cell);
				part.transform.parent = board.transform;
				part.transform.localPosition = new Vector3(column, rows.Length - 1 - row, 0);
				part.AddComponent<BoxCollider>();
			}
		}
		return Engine.Prefab(board);
	}

	/// <summary>
	/// One command of the player's: a key or a click in the next frame, a wait, or where an object
	/// stands.
	/// </summary>
	public static void Command(string line){
		string[] words = line.Trim().Split(' ', 2);
		switch (words[0]) {
		case "up":
		case "down":
		case "left":
		case "right":
		case "space":
			Engine.Press(words[0]);
			break;
		case "click":
			Engine.Click(words[1]);
			break;
		case "wait":
			Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
			break;
		case "show":
			GameObject shown = GameObject.Find(words[1]);
			Engine.Print(shown == null ? "no " + words[1] : shown.name + " position " + shown.transform.position + " rotation " + shown.transform.eulerAngles);
			break;
		}
	}
}
