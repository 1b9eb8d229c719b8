/*
 * Makes a marker pulse by moving its material's alpha 0.002 per frame between MinFade and MaxFade,
 * reversing once a bound is passed.
 */
using UnityEngine;

public class FinishSpotFader : MonoBehaviour {

    bool Switch;
    public float MinFade = 0.1f;
    public float MaxFade = 0.2f;

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Steps happen per frame, not per second, so going from 0.1 to 0.2 takes about 50 frames.
        Color DaColor = renderer.material.color;

        if (Switch)
        {
            DaColor.a -= 0.002f;
            if (DaColor.a < MinFade)
            {
                Switch = false;
            }
        }
        else
        {
            DaColor.a += 0.002f;
            if (DaColor.a > MaxFade)
            {
                Switch = true;
            }
        }
        
        renderer.material.color = DaColor;
	}
}
