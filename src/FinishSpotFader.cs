/*
 * Makes a marker pulse by moving its material's alpha 0.002 per frame between MinFade and MaxFade,
 * reversing once a bound is passed.
 */
using UnityEngine;

public class FinishSpotFader : MonoBehaviour {

    bool FadingOut;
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
        Color FadeColor = renderer.material.color;

        if (FadingOut)
        {
            FadeColor.a -= 0.002f;
            if (FadeColor.a < MinFade)
            {
                FadingOut = false;
            }
        }
        else
        {
            FadeColor.a += 0.002f;
            if (FadeColor.a > MaxFade)
            {
                FadingOut = true;
            }
        }
        
        renderer.material.color = FadeColor;
	}
}
