// Replacement for the iTween plug-in's path component: a named list of nodes, known by its name
// while enabled.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour {

	public string pathName = "";
	public Vector3[] nodes = new Vector3[0];

	static Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

	void OnEnable() { paths[pathName] = this; }
	void OnDisable() { paths.Remove(pathName); }

	public static Vector3[] GetPath(string requestedName) { return paths[requestedName].nodes; }
}
