/*
 * Drives on-foot shooting. SearchTargets shows the selected weapon and stores every object tagged
 * EnemyGangster. ChangeTarget walks that list round-robin to pick a live enemy within TargetRange
 * and turns the camera toward it. Update checks the target every 31 frames: a ray from Kenzo sets
 * CanHit, and a target out of range is dropped. Fire deals damage only while CanHit holds, moves
 * on when the target dies, and completes the mission once AllDead is true. Hit lowers Health and,
 * at zero, reports failure to MainCarScript and destroys every listed enemy.
 */
using UnityEngine;

public class PlayerShooting : MonoBehaviour {
	

	public Save_score saves;
	public MainCarScript MCS;
	private GameObject Kenzo;
	[HideInInspector]
	public GameObject[] EnemyTargetsList;
	public GameObject CurrentTarget;
	
	/// <summary>
	/// Round-robin cursor into EnemyTargetsList; it keeps its value between ChangeTarget calls, so
	/// cycling resumes where it last stopped, and SearchTargets starts it again at 0.
	/// </summary>
	public int ChangedTargetInt;
	public int WeaponDamage = 1;
	public int Health = 30;

	int skip;
	
	private int TargetRange = 25;

	public GameObject Weapon_1;
	public GameObject Weapon_2;
	public GameObject Weapon_3;

	public int SelectedWeapon = 1;
	
	[HideInInspector]	
	public bool BoughtWeapon_2;

	[HideInInspector]	
	public bool BoughtWeapon_3;
	
	private bool BoughtWeapon_1 = true;
	
	/// <summary>
	/// Holds bit 13 alone until Start inverts it, so raycasts then hit every layer except 13.
	/// </summary>
	private int layerMask = 1 << 13;
	
	/// <summary>
	/// Set by CheckDistanceToTarget and cleared when ChangeTarget picks a new target; Fire does
	/// nothing while it is false.
	/// </summary>
	bool CanHit;	
	
	public AudioClip DamageClip;
	public AudioClip PistolShot;
	public AudioClip ShotgunShot;
	public AudioClip RifleShot;

	public AudioSource PlayerShootingAudioSource;

	bool StartNoice;
	int NoiceTime;
	// Use this for initialization
	void Start () {
		layerMask = ~layerMask;
		
		MCS = GameObject.Find("Car").GetComponent<MainCarScript>();
		Kenzo = GameObject.Find("Kenzo");
		// PlayerPrefs.GetInt returns 0 for a missing key, so weapons 2 and 3 stay locked until a
		// stored value of 1 exists.
		if(PlayerPrefs.GetInt("BoughtWeapon_2") == 1){
			BoughtWeapon_2 = true;								
		}	  
		if(PlayerPrefs.GetInt("BoughtWeapon_3") == 1){
			BoughtWeapon_3 = true;								
		}	  			
		SetupShootingAudio();
		
		Health = 30;
		GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().HealthLabel.GetComponent<UILabel>().text = "" + Health;
	}


	void SetupShootingAudio(){		   
		   PlayerShootingAudioSource = gameObject.AddComponent<AudioSource>();
		   PlayerShootingAudioSource.volume = 1.0f;
		   PlayerShootingAudioSource.loop = false;      
	}
	
	public void Hit( int Damage ){
		Health -= Damage;
		Debug.Log("Got hit! Health left: " + Health);
		PlayerShootingAudioSource.clip = DamageClip;
		PlayerShootingAudioSource.PlayOneShot(DamageClip);
		// Health goes back to 30 before the label update below, so on death the HUD shows 30
		// rather than zero or a negative value.
		if(Health <= 0){
			Health = 30;
			MCS.GangsterMissionFailed();
			DestroyAllEnemies();
		}
		GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().HealthLabel.GetComponent<UILabel>().text = "" + Health;
		
	}
	
	public void DestroyAllEnemies(){
		for(int i = 0; i < EnemyTargetsList.Length; i++){
			if(EnemyTargetsList[i] != null){
				EnemyTargetsList[i].GetComponent<EnemyGangsterScript>().DestroyNow();		
			}
		}
	}
	
	/// <summary>
	/// Must run before ChangeTarget, AllDead or DestroyAllEnemies, since they all index the array
	/// filled here.
	/// </summary>
	public void SearchTargets(){
		SetWeapon();
		EnemyTargetsList = GameObject.FindGameObjectsWithTag("EnemyGangster");
		ChangedTargetInt = 0;
	}
	
	public void DeactivateWeapons(){
		Weapon_1.SetActive(false);
		Weapon_2.SetActive(false);	
		Weapon_3.SetActive(false);
	}
		
	public void SetWeapon(){
		GetComponent<PlayerMovement>().TurnOffAllAnimations();
		GetComponent<PlayerMovement>().Character.GetComponent<Animator>().SetBool("Idle", true);
		Debug.Log("Set Weapons");
		DeactivateWeapons();
		// Reads the public field Weapon_1, Weapon_2 or Weapon_3 by reflection, so SelectedWeapon
		// must be 1 to 3.
		GameObject WeaponObject = (GameObject)this.GetType().GetField("Weapon_" + SelectedWeapon).GetValue(this);
		WeaponObject.SetActive(true);	
		// Weapon 1 uses the pistol idle pose; weapons 2 and 3 share the rifle pose.
		if(GetComponent<PlayerShooting>().SelectedWeapon == 1){
			GetComponent<PlayerMovement>().Character.GetComponent<Animator>().SetBool("PistolIdle", true);
		}else{
			GetComponent<PlayerMovement>().Character.GetComponent<Animator>().SetBool("RifleIdle", true);
		}	
	}
	
	public void CheckDistanceToTarget(){
		RaycastHit hit;
		Vector3 fwd = Kenzo.transform.TransformDirection(Vector3.forward)*25;
		// The ray starts one unit above Kenzo's position and runs 25 units forward; if it hits
		// nothing, CanHit and the indicator keep their last values.
		if (Physics.Raycast(new Vector3(Kenzo.transform.position.x, Kenzo.transform.position.y+1, Kenzo.transform.position.z), fwd, out hit, 25f, layerMask))   
		{

			// Only a clear line to the current target counts; any object in between sets CanHit to
			// false.
			if(hit.transform == CurrentTarget.transform){
				CanHit = true;
				GameObject.Find("Main Camera").GetComponent<ArrowIndicator>().TargetIndicator = GameObject.Find("Main Camera").GetComponent<ArrowIndicator>().TargetIndicatorSEE;
			}else{
				CanHit = false;
				GameObject.Find("Main Camera").GetComponent<ArrowIndicator>().TargetIndicator = GameObject.Find("Main Camera").GetComponent<ArrowIndicator>().TargetIndicatorNOSEE;
			}
		}				
		
	}

	public void Fire(){
		if(CurrentTarget != null && CanHit == true){
			CurrentTarget.GetComponent<EnemyGangsterScript>().Hit(WeaponDamage );
			// ChangeTarget runs before AllDead; if no live enemy is in range, it clears
			// CurrentTarget and returns the camera.
			if(CurrentTarget.GetComponent<EnemyGangsterScript>().IsAlive() == false){
				ChangeTarget();
				if(AllDead()){
					GetComponent<PlayerMovement>().FinishingMissionNow = true;	
					DeactivateWeapons();	
					Health = 30;
					GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().HealthLabel.GetComponent<UILabel>().text = "" + Health;	   
					Debug.Log("Mission Complete");
				}
				
			}
			// Muzzle flash and sound play on every accepted shot, including the killing one, even
			// after CurrentTarget was cleared above.
			if(SelectedWeapon == 1){
				Weapon_1.transform.Find("MuzzleFlash").GetComponent<ParticleSystem>().Play();
				PlayerShootingAudioSource.clip = PistolShot;
				PlayerShootingAudioSource.PlayOneShot(PistolShot);
			}
			if(SelectedWeapon == 2){
				Weapon_2.transform.Find("MuzzleFlash").GetComponent<ParticleSystem>().Play();
				PlayerShootingAudioSource.clip = ShotgunShot;
				PlayerShootingAudioSource.PlayOneShot(ShotgunShot);
			}
			if(SelectedWeapon == 3){
				Weapon_3.transform.Find("MuzzleFlash").GetComponent<ParticleSystem>().Play();
				PlayerShootingAudioSource.clip = RifleShot;
				PlayerShootingAudioSource.PlayOneShot(RifleShot);
			}			
		}
	}
	
	public void CameraBackToPlayer(){
		GameObject.Find("Main Camera").GetComponent<ArrowIndicator>().TargetGO = null;
		GameObject.Find("Main Camera").GetComponent<SmoothFollowCS>().target = GetComponent<PlayerMovement>().Character.transform;
		GameObject.Find("Main Camera").GetComponent<SmoothFollowCS>().targetToLookAt = GetComponent<PlayerMovement>().Character.transform;																
	}
	
	public bool AllDead(){
		// Null entries count as dead, and an empty list returns true.
		bool IsDead = true;
		for(int i = 0; i < EnemyTargetsList.Length; i++){			
			if(EnemyTargetsList[i] != null && EnemyTargetsList[i].GetComponent<EnemyGangsterScript>().IsAlive()){
				IsDead = false;
			}
		}
		return IsDead;
	}
	
	public void ChangeTarget(){ 
		bool FoundTarget = false;
		// Visits at most Length slots. It advances the cursor, with wraparound, past null entries,
		// the current target, dead enemies and enemies beyond TargetRange. Example with three
		// enemies and the cursor at 0 on the current target: 0 is skipped, 1 is 30 units away and
		// skipped, and 2 is alive at 10 units and is chosen, leaving the cursor at 2.
		for(int i = 0; i < EnemyTargetsList.Length; i++){
			if(EnemyTargetsList[ChangedTargetInt] != null && CurrentTarget != EnemyTargetsList[ChangedTargetInt]){
				if(Vector3.Distance(transform.position, EnemyTargetsList[ChangedTargetInt].transform.position) < TargetRange && EnemyTargetsList[ChangedTargetInt].GetComponent<EnemyGangsterScript>().IsAlive()){
					CurrentTarget = EnemyTargetsList[ChangedTargetInt];
					CanHit = false;
					GameObject.Find("Main Camera").GetComponent<SmoothFollowCS>().target = transform;
					GameObject.Find("Main Camera").GetComponent<SmoothFollowCS>().targetToLookAt = CurrentTarget.transform;		
					FoundTarget = true;
					break;	
				}else{
					ChangedTargetInt++;
					if(ChangedTargetInt >= EnemyTargetsList.Length){
						ChangedTargetInt = 0;
					}		
				}
			}else{
				ChangedTargetInt++;
				if(ChangedTargetInt >= EnemyTargetsList.Length){
					ChangedTargetInt = 0;
				}						
			}
		}
		if(Application.loadedLevelName != "changethingscene"){ //no indicators in the changethings level
			GameObject.Find("Main Camera").GetComponent<ArrowIndicator>().TargetGO = CurrentTarget;
		}
		// CameraBackToPlayer also sets the arrow's TargetGO to null, overriding the assignment
		// above; an empty list never enters the loop and always ends here.
		if(!FoundTarget){
			CurrentTarget = null;
			CameraBackToPlayer();
		}
					
	}	
	// Update is called once per frame
	void Update () {		

		// While StartNoice is set, NoiceTime counts frames, and both reset once it passes 5.
		if(StartNoice){
			NoiceTime++;
			if(NoiceTime == 1){
			}
			if(NoiceTime > 5){
				NoiceTime = 0;
				StartNoice = false;
			}
		}
		if(CurrentTarget != null){
			skip++;
			// Line-of-sight and range checks run on every 31st frame, when skip passes 30.
			if(skip > 30){
				skip = 0;
				CheckDistanceToTarget();
				if(Vector3.Distance(transform.position,CurrentTarget.transform.position) > TargetRange){
					CurrentTarget = null;	
					CameraBackToPlayer();
				}
			}
		}
	
	}
}
