// Stand-in for iTween: MoveTo with the keys the scripts pass (x, y, z, islocal, easetype linear, time,
// oncomplete, oncompletetarget) moves the object there over the time, then sends oncomplete to its target.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	Vector3 start, goal;
	bool local;
	float time, elapsed;
	string oncomplete;
	GameObject oncompletetarget;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.local = args.ContainsKey("islocal") && (bool)args["islocal"];
		tween.start = tween.local ? target.transform.localPosition : target.transform.position;
		tween.goal = new Vector3(Convert.ToSingle(args["x"]), Convert.ToSingle(args["y"]), Convert.ToSingle(args["z"]));
		tween.time = Convert.ToSingle(args["time"]);
		tween.oncomplete = args["oncomplete"] as string;
		tween.oncompletetarget = args["oncompletetarget"] as GameObject ?? target;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		Vector3 at = Vector3.Lerp(start, goal, time > 0 ? elapsed / time : 1);
		if (local) transform.localPosition = at; else transform.position = at;
		if (elapsed < time) return;
		Destroy(this);
		if (oncomplete != null) oncompletetarget.SendMessage(oncomplete);
	}
}
