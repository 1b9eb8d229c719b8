// Stand-in for the ProFlares lens flare plug-in: a flare holds its GlobalScale; nothing is drawn.
using UnityEngine;

public class ProFlare : MonoBehaviour {

	public float GlobalScale = 1f;
}
