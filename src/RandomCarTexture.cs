/*
 * Gives a car one of five textures, chosen at random when it starts.
 */
using UnityEngine;

public class RandomCarTexture : MonoBehaviour {

	public Texture2D Tex1;
	public Texture2D Tex2;
	public Texture2D Tex3;
	public Texture2D Tex4;
	public Texture2D Tex5;

	// Use this for initialization
	void Start () {
		// Integer Random.Range excludes the upper bound, giving 0 to 5; 0 becomes 1, so Tex1
		// covers two of the six outcomes.
		int MyTex = Random.Range(0, 6);
		if(MyTex == 0){
			MyTex = 1;
		}
		if(MyTex == 6){
			MyTex = 5;
		}
		Debug.Log(MyTex);
		renderer.material.mainTexture = (Texture2D)this.GetType().GetField("Tex" + MyTex).GetValue(this);
	}
	
}
