/*
 * Pulses a ProFlare's GlobalScale by one unit each frame, bouncing it between 0 and 15 when
 * IfWhite is set and between 0 and 25 otherwise, so the pulse speed follows the frame rate.
 */
using UnityEngine;

public class SireneScript : MonoBehaviour {

	/// <summary>
	/// True means growing for white flares and shrinking for the others.
	/// </summary>
	bool Switch = false;

	ProFlare PF;




	public bool IfWhite = false;





	int tim = 0;

	// Use this for initialization
	void Start () {
		PF = transform.GetComponent<ProFlare> ();


		if (IfWhite) {

		
			PF.GlobalScale = 0;		

		}







	}

  void Update() {

		if (IfWhite) {
			
			if (Switch) {
				
				PF.GlobalScale += 1f;
				
				if (PF.GlobalScale >= 15) {
					
					Switch = false;
					
				}
				
			} else {
				
				PF.GlobalScale -= 1f;

				if (PF.GlobalScale <= 0) {
					
					Switch = true;
					
				}
				
			}
			
		} else {

			if (Switch) {

				PF.GlobalScale -= 1f;

				if (PF.GlobalScale <= 0) {

					Switch = false;

				}

			} else {

				PF.GlobalScale += 1f;

				if (PF.GlobalScale >= 25) {

					Switch = true;

				}

			}

		}

	
	}


	
}
