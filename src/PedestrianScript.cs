/*
 * Walks a pedestrian through a waypoint network. On each frame where it is neither Paused nor
 * Crashed, it moves forward at Speed and yaws by dirNum * TurnSpeed until a 90-degree turn, or a
 * 180-degree turn-around, is complete. Trigger colliders named PD_* set Turning, dirNum and
 * TurnBackwards, but only while CanGetWP is true.
 */
using UnityEngine;

public class PedestrianScript : MonoBehaviour
{
	public Save_score saves;
	
	//WAYPOINTS
	[HideInInspector]
	public bool Turning;
	[HideInInspector]
	public float TurnedAmmount;
	[HideInInspector]
	public float dirNum;
	[HideInInspector]
	public Vector3 tmp;
	[HideInInspector]
	public bool TurnBackwards;
	[HideInInspector]
	public bool CanGetWP;
	private float CanGetWPT;
	
	public float Speed = 5;
	public float MaxSpeed = 10;
	public GameObject Box;
	public float TurnSpeed = 45;

	public bool Crashed;
	private int CrashTimer;
	
	public bool Paused = true;
	
	// Use this for initialization
	void Start () 
	{
		GetComponent<Animation>().wrapMode = WrapMode.Loop;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!Paused)
		{
			if(!Crashed)
			{
				if(!CanGetWP)
				{
					// While CanGetWP is false, time is accumulated and the flag is set back to
					// true once more than one second has passed.
					CanGetWPT += Time.deltaTime;
					if(CanGetWPT > 1)
					{
						CanGetWPT = 0;
						CanGetWP = true;
					}
				}
				
				
				
				// move is negative and is applied along Vector3.back, so the net motion is along
				// local forward. Example: with Speed 5 and deltaTime 0.02, move is -0.1 and the
				// pedestrian advances 0.1 units.
				float move = -Speed * Time.deltaTime;
				float turn = dirNum * TurnSpeed * Time.deltaTime;
				
				tmp = transform.rotation.eulerAngles;
				
				// In the last few degrees of a turn (past 86 of 90, or past 176 of 180) the turn
				// step drops to a quarter, which reduces overshoot before the stop check.
				if(TurnBackwards == false)
				{
					if(TurnedAmmount > 86 || TurnedAmmount < -86)
					{
						turn = turn / 4;
					}
				}
				else
				{
					if(TurnedAmmount > 176 || TurnedAmmount < -176)
					{
						turn = turn / 4;
					}
				}
				
				
				tmp.y = transform.rotation.eulerAngles.y + turn;
				
				transform.eulerAngles = tmp;
				
				//IF HE IS GOING TO TURN
				if(Turning)
				{
					// When the accumulated angle passes ±89.8, or ±179.8 for a turn-around, the
					// turn state is reset. The small leftover angle is not snapped.
					TurnedAmmount += turn;
					if(TurnBackwards == false)
					{
						if(TurnedAmmount > 89.8f || TurnedAmmount < -89.8f) //FALSE == TURNING LEFT/RIGHT
						{
							TurnedAmmount = 0;
							dirNum = 0;
							Turning = false;
						}
					}
					else
					{
						if(TurnedAmmount > 179.8f || TurnedAmmount < -179.8f) //TRUE == TURNING AROUND
						{
							TurnedAmmount = 0;
							dirNum = 0;
							Turning = false;
							TurnBackwards = false;
						}
					}
				}
				
				
				// No translation happens while turning around, so the pedestrian rotates in place.
				if(TurnBackwards == false)
				{
					transform.Translate(Vector3.back * move);
				}
			}
		}
	}
	
	void OnTriggerEnter(Collider other) 
	{
		if(other.name == "PD_RF")
		{
			if(CanGetWP)
			{
				// The integer Range excludes its upper bound, so this gives 0 or 1, each with
				// equal chance.
				int RandomValue = Random.Range(0, 2);
					switch(RandomValue)
					{
						case 0: //DON'T TURN!
							Turning = false;
							dirNum = 0;
							break;
						case 1: //TURN!
							Turning = true;
							dirNum = 1;
							break;
					}
			}
		}
		else if(other.name == "PD_TR")
		{
			if(CanGetWP)
			{
				Turning = true;
				dirNum = 1;
			}
		}
		else if(other.name == "PD_TL")
		{
			if(CanGetWP)
			{
				Turning = true;
				dirNum = -1;
			}
		}
		else if(other.name == "PD_GF")
		{
			if(CanGetWP)
			{
				Turning = false;
				dirNum = 0;
			}
		}
		else if(other.name == "PD_TB")
		{
			if(CanGetWP)
			{
				Turning = true;
				dirNum = 1;
				TurnBackwards = true;
			}
		}
	} 
}
