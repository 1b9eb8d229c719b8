/*
 * Drives one enemy gangster on foot. Every 25 to 39 frames it checks its distance to the player's
 * character: it becomes active within 25 units while the player is on foot, and goes idle again at
 * 25 units or more. While active and the game is not paused, it faces the player, fires a 25-unit
 * ray on a randomized timer, and alternates random forward/back and sideways moves with matching
 * pistol or rifle animations. Hit lowers Health and calls Death once; two seconds after death the
 * object is destroyed, and the kill counts toward the tutorial goal if the tutorial is running.
 */
using UnityEngine;

public class EnemyGangsterScript : MonoBehaviour
{
    public Save_score saves;
    public MainCarScript MCS;
    public GameObject Character;
    [HideInInspector]
    public TutorialScript TS;
    public int Health = 5;
    public float MovementSpeed;
    public float FowardMovement;
    public float SideMovement;
    public int GangsterType = 1;
    public bool Dead;
    /// <summary>
    /// True while the player is near. It changes only on the periodic distance check in Update.
    /// </summary>
    private bool InRange;
    private int FrameSkip;
    /// <summary>
    /// Number of frames between distance checks, randomized to 25 to 39 in Start.
    /// </summary>
    private int FrameSkipTotal = 30;
    /// <summary>
    /// Chooses which phase runs: the forward/back phase timed by MovingFowardTime or the sideways
    /// phase timed by MovingSidewaysTime. It starts false, so the first phase is sideways.
    /// </summary>
    private bool MovingFoward;
    private float MovingTimer;
    private float MovingSidewaysTime = 0.5f;
    private float MovingFowardTime = 0.5f;
    private float ShootingTimer;
    private float ShootingDelay = 1.5f;
    /// <summary>
    /// Bit for layer 13. Start inverts it so the shooting ray hits every layer except 13.
    /// </summary>
    private int layerMask = 1 << 13;

    public int SelectedWeapon = 1;
    public GameObject Weapon_1;
    public GameObject Weapon_2;
    public GameObject Weapon_3;

    AudioClip PistolShot;
    AudioClip ShotgunShot;
    AudioClip RifleShot;

    AudioSource PlayerShootingAudioSource;

    private float DeathTimer;

    // Use this for initialization
    private void Start()
    {
        // Must run only once, because a second inversion would bring back the single-layer mask.
        layerMask = ~layerMask;
        MCS = GameObject.Find("Car").GetComponent<MainCarScript>();
        TS = GameObject.Find("UI Root").GetComponent<TutorialScript>();
        // Randomizes each gangster's rhythm. Sideways phases last 0.25 to 1.0 s, shots come every
        // 1.35 to 4.0 s, and distance checks happen every 25 to 39 frames, since the integer Range
        // excludes its maximum. The weapon is 1, 2 or 3.
        MovingSidewaysTime += Random.Range(-0.25f, 0.5f);
        ShootingDelay += Random.Range(-0.15f, 2.5f);
        FrameSkipTotal += Random.Range(-5, 10);
        SelectedWeapon = Random.Range(1, 4);
        SetWeapon();

        // Borrows the shot sounds from the player's PlayerShooting, so MCS.TempCharacter must
        // exist when this Start runs.
        PistolShot = MCS.TempCharacter.GetComponent<PlayerShooting>().PistolShot;
        ShotgunShot = MCS.TempCharacter.GetComponent<PlayerShooting>().ShotgunShot;
        RifleShot = MCS.TempCharacter.GetComponent<PlayerShooting>().RifleShot;

        SetupShootingAudio();
    }

    public void DeactivateWeapons()
    {
        Weapon_1.SetActive(false);
        Weapon_2.SetActive(false);
        Weapon_3.SetActive(false);
    }

    /// <summary>
    /// Shows only the chosen weapon and sets its idle pose: pistol animations for weapon 1, rifle
    /// animations for 2 and 3. The weapon object is found by reflection through the public field
    /// name Weapon_ plus the number. So SelectedWeapon must be 1 to 3, and those fields must stay
    /// public under these names.
    /// </summary>
    public void SetWeapon()
    {
        DeactivateWeapons();
        TurnOffAllAnimations();
        print("Set Weapons");
        DeactivateWeapons();
        GameObject WeaponObject = (GameObject)GetType().GetField("Weapon_" + SelectedWeapon).GetValue(this);
        WeaponObject.SetActive(true);

        if (SelectedWeapon == 1)
        {
            Character.GetComponent<Animator>().SetBool("PistolIdle", true);
        }
        else
        {
            Character.GetComponent<Animator>().SetBool("RifleIdle", true);
        }
    }

    /// <summary>
    /// Clears every animator bool used here, so the single bool set afterwards decides the pose.
    /// </summary>
    private void TurnOffAllAnimations()
    {
        Character.GetComponent<Animator>().SetBool("Walk", false);
        Character.GetComponent<Animator>().SetBool("WalkBack", false);
        Character.GetComponent<Animator>().SetBool("Run", false);
        Character.GetComponent<Animator>().SetBool("TurnLeft", false);
        Character.GetComponent<Animator>().SetBool("TurnRight", false);
        Character.GetComponent<Animator>().SetBool("Die", false);
        Character.GetComponent<Animator>().SetBool("Idle", false);
        Character.GetComponent<Animator>().SetBool("PistolIdle", false);
        Character.GetComponent<Animator>().SetBool("PistolWalk", false);
        Character.GetComponent<Animator>().SetBool("PistolStrafeLeft", false);
        Character.GetComponent<Animator>().SetBool("PistolStrafeRight", false);

        Character.GetComponent<Animator>().SetBool("RifleIdle", false);
        Character.GetComponent<Animator>().SetBool("RifleWalk", false);
        Character.GetComponent<Animator>().SetBool("RifleStrafeLeft", false);
        Character.GetComponent<Animator>().SetBool("RifleStrafeRight", false);
    }

    // Update is called once per frame
    private void Update()
    {
        // The death countdown runs even while the game is paused.
        if (Dead)
        {
            DeathTimer += Time.deltaTime;
            if (DeathTimer > 2f)
            {
                // In the tutorial, each removed gangster counts as a kill, and reaching three
                // kills moves the tutorial on.
                if (TS.TutorialIsActive)
                {
                    TS.GangstersKilled++;
                    if (TS.GangstersKilled >= 3)
                    {
                        TS.NextTutorialAssignment();
                    }
                }
                Destroy(this.gameObject);
            }
        }
        if (!saves.Pause && !Dead)
        {
            if (InRange)
            {
                if (MCS.TempCharacter != null)
                {
                    // Shots happen only while the player's character exists, and the timer resets
                    // on every shot.
                    ShootingTimer += Time.deltaTime;
                    if (ShootingTimer >= ShootingDelay)
                    {
                        ShootingTimer = 0f;
                        Shooting();
                    }
                }

                // Phase timer. When a phase ends, a new direction along that phase's axis is
                // picked (forward or back, or right or left). A coin flip then chooses the next
                // phase, and that phase's duration decides how long the new direction is kept.
                MovingTimer += Time.deltaTime;

                if (MovingFoward)
                {
                    if (MovingTimer >= MovingFowardTime)
                    {
                        MovingTimer = 0f;
                        SideMovement = 0f;
                        if (Random.Range(0, 2) == 0)
                        {
                            FowardMovement = 1f;
                        }
                        else
                        {
                            FowardMovement = -1f;
                        }

                        if (Random.Range(0, 2) == 0)
                        {
                            MovingFoward = true;
                        }
                        else
                        {
                            MovingFoward = false;
                        }
                    }
                }
                else
                {
                    if (MovingTimer >= MovingSidewaysTime)
                    {
                        MovingTimer = 0f;
                        FowardMovement = 0f;
                        if (Random.Range(0, 2) == 0)
                        {
                            SideMovement = 1f;
                        }
                        else
                        {
                            SideMovement = -1f;
                        }

                        if (Random.Range(0, 2) == 0)
                        {
                            MovingFoward = true;
                        }
                        else
                        {
                            MovingFoward = false;
                        }
                    }
                }
                if (MCS.TempCharacter != null)
                {
                    // Turns only the Character model, so the moves below follow the direction it
                    // faces.
                    RotateTowardsTarget(MCS.TempCharacter.transform);
                }
                // Moves the root by the model's local rotation applied to the chosen direction, in
                // the root's own space. The MovementSpeed set below takes effect from the next
                // frame.
                transform.Translate(Character.transform.localRotation * (Vector3.forward * FowardMovement) * MovementSpeed * Time.deltaTime);
                transform.Translate(Character.transform.localRotation * (Vector3.right * SideMovement) * MovementSpeed * Time.deltaTime);

                // Picks animation and speed from the current direction. Standing still gives idle
                // with speed 0, sideways gives the strafe animations, and forward and backward
                // share the same walk animation.
                if (SideMovement == 0 && FowardMovement == 0)
                {
                    TurnOffAllAnimations();
                    if (SelectedWeapon == 1)
                    {
                        Character.GetComponent<Animator>().SetBool("PistolIdle", true);
                    }
                    else
                    {
                        Character.GetComponent<Animator>().SetBool("RifleIdle", true);
                    }
                    MovementSpeed = 0f;
                }
                else if (SideMovement == 1)
                {
                    TurnOffAllAnimations();
                    MovementSpeed = 1f;
                    if (SelectedWeapon == 1)
                    {
                        Character.GetComponent<Animator>().SetBool("PistolStrafeRight", true);
                    }
                    else
                    {
                        Character.GetComponent<Animator>().SetBool("RifleStrafeRight", true);
                    }
                }
                else if (SideMovement == -1)
                {
                    TurnOffAllAnimations();
                    MovementSpeed = 1f;
                    if (SelectedWeapon == 1)
                    {
                        Character.GetComponent<Animator>().SetBool("PistolStrafeLeft", true);
                    }
                    else
                    {
                        Character.GetComponent<Animator>().SetBool("RifleStrafeLeft", true);
                    }
                }
                else if (FowardMovement == 1)
                {
                    TurnOffAllAnimations();
                    if (SelectedWeapon == 1)
                    {
                        Character.GetComponent<Animator>().SetBool("PistolWalk", true);
                    }
                    else
                    {
                        Character.GetComponent<Animator>().SetBool("RifleWalk", true);
                    }
                    MovementSpeed = 1f;
                }
                else if (FowardMovement == -1)
                {
                    TurnOffAllAnimations();
                    if (SelectedWeapon == 1)
                    {
                        Character.GetComponent<Animator>().SetBool("PistolWalk", true);
                    }
                    else
                    {
                        Character.GetComponent<Animator>().SetBool("RifleWalk", true);
                    }
                    MovementSpeed = 1f;
                }

                // Leaving range needs only a distance of 25 or more. Entering range needs the
                // player on foot and closer than 25.
                FrameSkip++;

                if (FrameSkip > FrameSkipTotal)
                {
                    FrameSkip = 0;
                    if (MCS.TempCharacter != null && Vector3.Distance(transform.position, MCS.TempCharacter.transform.position) >= 25f)
                    {
                        InRange = false;
                    }
                }
            }
            else
            {
                FrameSkip++;

                if (FrameSkip > FrameSkipTotal)
                {
                    FrameSkip = 0;
                    if (MCS.TempCharacter != null && MCS.OnFoot && Vector3.Distance(transform.position, MCS.TempCharacter.transform.position) < 25f)
                    {
                        InRange = true;
                    }
                }
            }
        }
    }

    private void SetupShootingAudio()
    {
        // Adds a separate, non-looping AudioSource on this object for the shot sounds.
        PlayerShootingAudioSource = gameObject.AddComponent<AudioSource>();
        PlayerShootingAudioSource.volume = 1f;
        PlayerShootingAudioSource.loop = false;
    }

    /// <summary>
    /// Fires one shot: a ray from one unit above the Character model's position along its facing,
    /// reaching at most 25 units and ignoring layer 13. Hitting the player's character, or a
    /// collider named PlayerRayCastCollider, damages the player by the weapon number, except during
    /// the tutorial. The muzzle flash and sound play whether or not anything was hit.
    /// </summary>
    public void Shooting()
    {
        RaycastHit hit;
        Vector3 fwd = Character.transform.TransformDirection(Vector3.forward) * 25f;
        if (Physics.Raycast(new Vector3(Character.transform.position.x, Character.transform.position.y + 1f, Character.transform.position.z), fwd, out hit, 25f, layerMask))
        {
            Debug.Log("Enemy Hit: " + hit.transform);
            if (hit.transform == MCS.TempCharacter.transform)
            {
                if (!TS.TutorialIsActive)
                {
                    MCS.TempCharacter.GetComponent<PlayerShooting>().Hit(SelectedWeapon);
                }
            }
            else if (hit.transform.name == "PlayerRayCastCollider")
            {
                if (!TS.TutorialIsActive)
                {
                    MCS.TempCharacter.GetComponent<PlayerShooting>().Hit(SelectedWeapon);
                }
            }
        }

        if (SelectedWeapon == 1)
        {
            Weapon_1.transform.Find("MuzzleFlash").GetComponent<ParticleSystem>().Play();
            PlayerShootingAudioSource.clip = PistolShot;
            PlayerShootingAudioSource.PlayOneShot(PistolShot);
        }

        if(SelectedWeapon == 2)
        {
            Weapon_2.transform.Find("MuzzleFlash").GetComponent<ParticleSystem>().Play();
            PlayerShootingAudioSource.clip = ShotgunShot;
            PlayerShootingAudioSource.PlayOneShot(ShotgunShot);
        }

        if (SelectedWeapon == 3)
        {
            Weapon_3.transform.Find("MuzzleFlash").GetComponent<ParticleSystem>().Play();
            PlayerShootingAudioSource.clip = RifleShot;
            PlayerShootingAudioSource.PlayOneShot(RifleShot);
        }
    }

    /// <summary>
    /// LookAt alone would also tilt the model toward a target above or below it. Restoring the old
    /// x and z angles keeps only the turn around the vertical axis.
    /// </summary>
    public void RotateTowardsTarget(Transform Target)
    {
        Vector3 ModelRot = Character.transform.eulerAngles;
        Character.transform.LookAt(Target);
        Character.transform.eulerAngles = new Vector3(ModelRot.x, Character.transform.eulerAngles.y, ModelRot.z);
    }

    /// <summary>
    /// Health of 0 or below counts as not alive, even before Death has run.
    /// </summary>
    public bool IsAlive()
    {
        if (Health > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void Death()
    {
        Dead = true;
        TurnOffAllAnimations();
        Character.GetComponent<Animator>().SetBool("Die", true);
        print("DEAD");
    }

    public void DestroyNow()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Death runs only on the first hit that takes Health to 0 or below. Later hits still lower
    /// Health but do nothing else.
    /// </summary>
    public void Hit(int Damage)
    {
        Health -= Damage;
        if (Health <= 0 && !Dead)
        {
            Death();
        }
    }

    /// <summary>
    /// Bumping into the player's character forces a forward walk and sets the timer to -1, so the
    /// current phase lasts one second longer. With a 0.6 s sideways phase, the gangster walks
    /// forward for 1.6 s before re-rolling.
    /// </summary>
    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.name == "CharacterPrefab(Clone)")
        {
            FowardMovement = 1;
            SideMovement = 0;
            MovingTimer = -1;
        }
    }
}
