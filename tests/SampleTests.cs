using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts at the samples scene of the start. The samples start in its first frame, at
/// 0.02 s, so the cube's tween begins at 0.12 s and the container's at 0.42 s.
/// </summary>
public class SampleTests
{
	readonly StringWriter output = new StringWriter();

	public SampleTests(){
		Console.SetOut(output);
		Program.Register();
		Engine.Load("samples");
	}

	static double[] After(string[] waits, Func<float> value){
		return waits.Select(wait => { GameTests.Play("wait " + wait); return Math.Round(value(), 2); }).ToArray();
	}

	[Fact]
	public void CubeMovesTwoUnitsAlongXAndBack(){
		double[] x = After(new[] { "0.12", "0.2", "0.3", "0.5", "0.5", "0.5", "0.5" }, () => GameObject.Find("cube").transform.position.x);
		Assert.Equal(new[] { 0, 0.02, 1, 2, 1, 0, 1 }, x);
	}

	[Fact]
	public void ContainerTurnsAQuarterTurnOnXAndBack(){
		double[] x = After(new[] { "0.42", "0.3", "0.2", "0.5", "0.5", "0.5" }, () => GameObject.Find("container").transform.eulerAngles.x);
		Assert.Equal(new[] { 0, -7.1, 45, 90, 45, 0 }, x);
	}

	[Fact]
	public void ButtonOpensTheSiteOncePerClick(){
		GameTests.Play("wait 0.1", "click http://itween.pixelplacement.com", "wait 0.1");
		string[] lines = output.ToString().Split('\n');
		Assert.Single(lines, l => l.EndsWith(" [http://itween.pixelplacement.com]"));
		Assert.Single(lines, l => l.Contains(" open http://itween.pixelplacement.com"));
	}
}
