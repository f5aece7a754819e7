using System.IO;
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// Loads the scene of the start and runs the player's commands; gives what was printed.
	/// </summary>
	static string Play(string scene, params string[] commands){
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Program.Register();
		Engine.Load(scene);
		foreach (string command in commands) {
			Program.Command(command);
		}
		return output.ToString();
	}

	static string Text(string name){
		return GameObject.Find(name).GetComponent<UILabel>().text;
	}

	[Fact]
	public void IntroButtonBringsUpTheGame(){
		Play("intro", "click introbutton", "wait 1");
		Assert.Equal("level: 1\nsteps: 0", Text("statusLabel"));
	}
}
