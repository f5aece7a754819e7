// Stand-in for iTween: a small working replacement for Hash, MoveTo, MoveBy and RotateBy. Each tween
// is a component on its target that moves or turns it frame by frame on the engine's clock.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	string kind;
	bool stopped;

	/// <summary>
	/// Keys are read without regard to case.
	/// </summary>
	public static Hashtable Hash(params object[] args){
		Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args){
		Launch(target, args, "move", from => (Vector3)args["position"]);
	}

	public static void MoveBy(GameObject target, Hashtable args){
		Launch(target, args, "move", from => from + Amount(args));
	}

	/// <summary>
	/// The amounts are full turns.
	/// </summary>
	public static void RotateBy(GameObject target, Hashtable args){
		Launch(target, args, "rotate", from => from + Amount(args) * 360);
	}

	static Vector3 Amount(Hashtable args){
		return new Vector3(Number(args, "x", 0), Number(args, "y", 0), Number(args, "z", 0));
	}

	static float Number(Hashtable args, string key, float fallback){
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	/// <summary>
	/// A new tween of the same kind takes over from the one running on the target.
	/// </summary>
	static void Launch(GameObject target, Hashtable args, string kind, Func<Vector3, Vector3> end){
		foreach (iTween running in target.components.OfType<iTween>().Where(t => t.kind == kind)) {
			running.stopped = true;
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.StartCoroutine(tween.Run(args, end));
	}

	IEnumerator Run(Hashtable args, Func<Vector3, Vector3> end){
		float delay = Number(args, "delay", 0);
		if (delay > 0) {
			yield return new WaitForSeconds(delay);
		}
		Vector3 from = kind == "rotate" ? transform.eulerAngles : transform.position;
		Vector3 to = end(from);
		Func<float, float> ease = Ease(args["easeType"] as string);
		int frames = Math.Max(1, (int)Math.Round(Number(args, "time", 1) / Engine.Step));
		int begin = Engine.frame;
		while (!stopped) {
			float done = Math.Min(1, (Engine.frame - begin) / (float)frames);
			Vector3 at = from + (to - from) * ease(done);
			if (kind == "rotate") {
				transform.eulerAngles = at;
			}else{
				transform.position = at;
			}
			if (done == 1) {
				if (!"pingPong".Equals(args["loopType"] as string, StringComparison.OrdinalIgnoreCase)) {
					break;
				}
				(from, to) = (to, from);
				begin += frames;
			}
			yield return null;
		}
		gameObject.components.Remove(this);
		Engine.scripts.Remove(this);
	}

	static Func<float, float> Ease(string name){
		switch (name) {
		case "easeInOutExpo":
			return t => t == 0 || t == 1 ? t : t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : 1 - (float)Math.Pow(2, 10 - 20 * t) / 2;
		case "easeInOutBack":
			const float s = 1.70158f * 1.525f;
			return t => t < 0.5f ? (2 * t) * (2 * t) * ((s + 1) * 2 * t - s) / 2 : ((2 * t - 2) * (2 * t - 2) * ((s + 1) * (2 * t - 2) + s) + 2) / 2;
		default:
			return t => t;
		}
	}
}
