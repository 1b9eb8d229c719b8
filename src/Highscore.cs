/*
 * Holds a Save_score reference, a sprite and score integers; Start runs get_scores once.
 */
using UnityEngine;

public class Highscore : MonoBehaviour{

	public Save_score saves;
	GameObject UI_target;
	public UISprite yourSprite;
	
	
	
	public int num1,num2,num3,num4;
	public int current_score;
	
	
	void Start () {
	get_scores();
	}
	
	
	void get_scores(){
	
	}
	
	
	void Update () {
		
	}

}
