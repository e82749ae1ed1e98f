// A stand-in for the iTween animation library, with only what the game calls: a tween is a script
// on the moved object that the player loop updates. Easing is linear.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { easeOutBounce }

	string kind;
	Hashtable args;
	Vector3 from, to;
	float elapsed;

	// Keys are parameter names, matched case-insensitively, as "onComplete" and "oncomplete" are the
	// same key.
	public static Hashtable Hash (params object[] pairs){
		Hashtable table = new Hashtable (StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < pairs.Length; i += 2)
			table [(string)pairs [i]] = pairs [i + 1];
		return table;
	}

	public static void MoveTo (GameObject target, Hashtable args){
		Launch (target, args, "position");
	}

	public static void ScaleTo (GameObject target, Hashtable args){
		Launch (target, args, "scale");
	}

	// A new tween of one kind takes the place of the one still running on the object.
	static void Launch (GameObject target, Hashtable args, string kind){
		foreach (Component c in target.components.ToArray ())
			if (c is iTween old && old.kind == kind)
				Destroy (old);
		iTween t = (iTween)target.AddComponent ("iTween");
		t.kind = kind;
		t.args = args;
		t.from = t.Value;
		t.to = (Vector3)args [kind];
	}

	Vector3 Value {
		get { return kind == "position" ? transform.position : transform.localScale; }
		set {
			if (kind == "position")
				transform.position = value;
			else
				transform.localScale = value;
		}
	}

	Transform transform {
		get { return gameObject.transform; }
	}

	public virtual void Update (){
		float time = Convert.ToSingle (args ["time"]);
		elapsed += true.Equals (args ["ignoretimescale"]) ? Time.unscaledDeltaTime : Time.deltaTime;
		Value = Vector3.Lerp (from, to, Math.Min (elapsed / time, 1f));
		if (elapsed < time)
			return;
		if ("pingPong".Equals (args ["looptype"])) {
			to = from;
			from = Value;
			elapsed = 0;
			return;
		}
		GameObject target = gameObject;
		Destroy (this);
		if (args ["oncomplete"] is string message)
			(args ["oncompletetarget"] as GameObject ?? target).SendMessage (message);
	}
}
