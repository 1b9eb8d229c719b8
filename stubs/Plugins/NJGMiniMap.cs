// Stand-in for the NJG MiniMap plug-in (UIMiniMap, UIWorldMap, NJGMapItem): the maps hold the
// transform they centre on and the items their icon type; nothing is drawn.
using UnityEngine;

public class UIMiniMap : MonoBehaviour {

	public Transform target;
}

public class UIWorldMap : MonoBehaviour {

	public Transform target;

	/// <summary>Centres the map on its target again; the stand-in map is never panned away from it.</summary>
	public void ResetPanning() {
	}
}

public class NJGMapItem : MonoBehaviour {

	public int type;
}
