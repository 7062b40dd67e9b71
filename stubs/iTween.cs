// Replacement for the iTween tweening plug-in, written from the scripts' calls: a tween is a
// component on its target that runs in Update. EaseType is linear for every value.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

	public enum EaseType { linear }
	public enum LoopType { none, loop, pingPong }

	string kind;
	Hashtable args;
	float time, delay, elapsed;
	bool begun, stopped;
	Vector3[] points;
	SpriteRenderer[] renderers;
	float[] alphaFrom, alphaTo;

	public static Hashtable Hash(params object[] args) {
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	/// <summary>"position", or "path" gone through point by point; "islocal" moves localPosition.</summary>
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	/// <summary>The alpha of the target's SpriteRenderer, and its children's with "includechildren".</summary>
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "fade", args); }
	/// <summary>Shows alpha at once, then fades back to the alpha the renderers had.</summary>
	public static void FadeFrom(GameObject target, float alpha, float time) { Launch(target, "fade", Hash("alpha", alpha, "time", time, "from", true)); }

	/// <summary>Ends the target's tweens without their oncomplete.</summary>
	public static void Stop(GameObject target) {
		foreach (iTween t in target.GetComponents<iTween>()) t.End();
	}

	static void Launch(GameObject target, string kind, Hashtable args) {
		foreach (iTween t in target.GetComponents<iTween>())
			if (t.kind == kind) t.End();
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1;
		tween.delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0;
		if (args.Contains("from")) tween.Begin();
	}

	bool Flag(string key) { return args.Contains(key) && (bool)args[key]; }

	void End() {
		stopped = true;
		Destroy(this);
	}

	void Begin() {
		begun = true;
		if (kind == "fade") {
			renderers = Flag("includechildren") ? gameObject.GetComponentsInChildren<SpriteRenderer>() : gameObject.GetComponents<SpriteRenderer>();
			float alpha = Convert.ToSingle(args["alpha"]);
			alphaFrom = Array.ConvertAll(renderers, r => Flag("from") ? alpha : r.color.a);
			alphaTo = Array.ConvertAll(renderers, r => Flag("from") ? r.color.a : alpha);
			Apply(0);
		} else if (kind == "scale") {
			points = new Vector3[] { transform.localScale, (Vector3)args["scale"] };
		} else {
			Vector3 now = Flag("islocal") ? transform.localPosition : transform.position;
			Vector3[] path = args.Contains("path") ? (Vector3[])args["path"] : new Vector3[] { (Vector3)args["position"] };
			points = new Vector3[path.Length + 1];
			points[0] = now;
			path.CopyTo(points, 1);
		}
	}

	void Apply(float p) {
		if (kind == "fade") {
			for (int i = 0; i < renderers.Length; i++) {
				Color c = renderers[i].color;
				c.a = p >= 1 ? alphaTo[i] : alphaFrom[i] + (alphaTo[i] - alphaFrom[i]) * p;
				renderers[i].color = c;
			}
			return;
		}
		// Each leg of a path takes an equal share of the time.
		float leg = p * (points.Length - 1);
		int i0 = Math.Min((int)leg, points.Length - 2);
		Vector3 v = p >= 1 ? points[points.Length - 1] : Vector3.Lerp(points[i0], points[i0 + 1], leg - i0);
		if (kind == "scale") transform.localScale = v;
		else if (Flag("islocal")) transform.localPosition = v;
		else transform.position = v;
	}

	void Update() {
		if (stopped) return;
		float dt = Flag("ignoretimescale") ? Time.unscaledDeltaTime : Time.deltaTime;
		if (delay > 0) {
			delay -= dt;
			return;
		}
		if (!begun) Begin();
		elapsed += dt;
		// A frame's rounding is not left short of the end.
		float p = time <= 0 || elapsed >= time - 1e-4f ? 1 : elapsed / time;
		Apply(p);
		if (p < 1) return;
		elapsed = 0;
		LoopType loop = args.Contains("looptype") ? (LoopType)args["looptype"] : LoopType.none;
		if (loop == LoopType.pingPong) {
			if (points != null) Array.Reverse(points);
			float[] a = alphaFrom; alphaFrom = alphaTo; alphaTo = a;
		} else if (loop == LoopType.none) {
			End();
			GameObject to = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			if (args.Contains("oncomplete")) to.SendMessage((string)args["oncomplete"]);
		}
	}
}
