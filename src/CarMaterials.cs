/*
 * Keeps a single holder of the shared car materials and per-car decal textures alive across scene
 * loads, so every scene reads the same assets.
 */
using UnityEngine;
public class CarMaterials : MonoBehaviour {

    /// <summary>
    /// These lengths are only defaults; arrays assigned in the Inspector replace them.
    /// </summary>
    public Material[] Car_Materials = new Material[10];
	public Material[] Glass_Materials = new Material[5];
	public Material[] Wheel_Materials = new Material[10];
	public Material[] Neon_Materials = new Material[10];
    /// <summary>
    /// One decal array per car, with five slots each by default.
    /// </summary>
    public Texture2D[] Car_1_Decals = new Texture2D [5];
    public Texture2D[] Car_2_Decals = new Texture2D[5];
    public Texture2D[] Car_3_Decals = new Texture2D[5];
    public Texture2D[] Car_4_Decals = new Texture2D[5];
    public Texture2D[] Car_5_Decals = new Texture2D[5];
    public Texture2D[] Car_6_Decals = new Texture2D[5];
    public Texture2D[] Car_7_Decals = new Texture2D[5];
    public Texture2D[] Car_8_Decals = new Texture2D[5];
    public Texture2D[] Car_9_Decals = new Texture2D[5];
    public Texture2D[] Car_10_Decals = new Texture2D[5];
    public Texture2D[] Car_11_Decals = new Texture2D[5];
    public Texture2D[] Car_12_Decals = new Texture2D[5];
    public Texture2D[] Car_13_Decals = new Texture2D[5];
    public Texture2D[] Car_14_Decals = new Texture2D[5];
    public Texture2D[] Car_15_Decals = new Texture2D[5];
    public Texture2D[] Car_16_Decals = new Texture2D[5];
    public Texture2D[] Car_17_Decals = new Texture2D[5]; 

	void Awake(){
		// Find returns the first active object named CAR_MATERIALS. A copy that a reloaded scene
		// brings in is not that object, so it destroys itself. If no object has that name, Find
		// returns null and this one is destroyed as well.
		if(GameObject.Find("CAR_MATERIALS") != gameObject){
			Destroy(gameObject);
		}
		DontDestroyOnLoad(transform.gameObject);
	}
}
