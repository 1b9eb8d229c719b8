/*
 * Runs the garage customization screen. It spawns a prefab of the chosen car from Resources and
 * lets the player browse cars and parts through six scrolling icon slots and arrow buttons. Locked
 * items are bought with in-game money held on the Save_score component. Each frame, Update
 * raycasts mouse clicks from the UI camera and dispatches on the hit object's name to menu
 * changes, part changes, purchases and scene loads, then eases the customization camera toward the
 * pose of the active edit mode. Part changes write the selection onto the car's CarUserControl,
 * after which CheckCorrect recomputes whether everything shown is owned and CheckIcons redraws the
 * lock badges. Many lookups use reflection on field names built from a prefix plus a number, so
 * those numbered fields here and on the save and car components must keep their names and stay
 * public.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The scene must contain objects named MENU_SETTINGS, UICamera, MoneyLabel, NGUI_LoadingUP and
/// GoogleGamesManager, because this component finds them by name with GameObject.Find at the moment
/// it needs them rather than through inspector references.
/// </summary>
public class CustomizeMenu : MonoBehaviour
{
    /// <summary>
    /// Persistent player state used throughout: money, owned cars as Bought_Car_N fields, the
    /// selected car, plate text and the custom plate flag. It is written to storage with
    /// save_on_android after each purchase.
    /// </summary>
    public Save_score saves;
    /// <summary>
    /// True only when the car and every selected part are owned, as last computed by CheckCorrect.
    /// It gates opening submenus, leaving the screen, Done and starting play, and it decides what
    /// Escape and Back do.
    /// </summary>
    public bool CarCorrect;
    public GameObject Lock;
    public GameObject Unlock;
    /// <summary>
    /// Done button; ChangeMenu shows it for every panel and hides it again for the selection menu.
    /// </summary>
    public GameObject DoneB;
    /// <summary>
    /// Dialog that each Unlock method opens when money is short. Its Money_Yes and Money_No buttons
    /// are handled in Update, and Escape or Back close it before anything else except the rating
    /// prompt.
    /// </summary>
    public GameObject NMM;
    /// <summary>
    /// Rating prompt. Its Rate_Yes and Rate_Never buttons store 2 in AskForRating, while
    /// Rate_Later, Escape and Back store 0.
    /// </summary>
    public GameObject RGO;
    /// <summary>
    /// Offer popup that UnlockCar activates after every successful car purchase; clicking OfferBG
    /// starts the pack_9 purchase and OfferQuit just hides it.
    /// </summary>
    public GameObject SpecialOffer;
    public GameObject LimitedOffer;
    /// <summary>
    /// Pivot that the edit-mode easing rotates; its child named Main Camera is moved along local z
    /// to set the viewing distance.
    /// </summary>
    public GameObject CustomCam;
    public Texture2D APzero;
    private GameObject Cars;
    private GameObject TempCar;
    private GameObject LicensePlateFront, LicensePlateBack;
    /// <summary>
    /// NGUI input for the plate text. Its value is mirrored onto both plate meshes while the plate
    /// menu is open, is copied into saves.LicensePlate on car changes and play, and is enabled only
    /// when saves.CustomLicensePlate is set.
    /// </summary>
    public GameObject LicensePlateInput;
    /// <summary>
    /// Buy button with a CostLabel child. It is shown whenever the current selection isn't owned,
    /// and clicking it runs the Unlock method for whichever panel and sub-list is open.
    /// </summary>
    public GameObject Icon_Unlock;
    public GameObject PlateUnlock;
    public GameObject PlateLock;
    public GameObject Icon_Left;
    public GameObject Icon_Right;
    /// <summary>
    /// The six icon slots. Each has a Background UITexture whose texture name ends in the item
    /// number it stands for, plus a Locked child that CheckIcons toggles. Code reaches them by
    /// reflection as Icon_1 to Icon_6, and Type.GetField(string) only sees public fields, so they
    /// must stay public and keep these names.
    /// </summary>
    public GameObject Icon_1;
    public GameObject Icon_2;
    public GameObject Icon_3;
    public GameObject Icon_4;
    public GameObject Icon_5;
    public GameObject Icon_6;
    /// <summary>
    /// Icon textures picked by reflection as a prefix plus a number, such as btncar1 or btnpaint7.
    /// SetIcons and the icon click handler read the item number back from the assigned texture
    /// asset's name, so each asset's name should end in the same number as its field.
    /// </summary>
    public Texture2D btncar1, btncar2, btncar3, btncar4, btncar5, btncar6, btncar7, btncar8, btncar9, btncar10, btncar11, btncar12, btncar13, btncar14, btncar15, btncar16, btncar17, btncar18, btncar19, btncar20, btndecail1, btndecail2, btndecail3, btndecail4, btndecail5, btndecail6, btndecail7, btndecail8, btndecail9, btndecail10, btndecail11, btndecail12, btndecail13, btnglass1, btnglass2, btnglass3, btnglass4, btnglass5, btnglass6, btnglass7, btnglass8, btnglass9, btnglass10, btnneon1, btnneon2, btnneon3, btnneon4, btnneon5, btnneon6, btnneon7, btnneon8, btnneon9, btnneon10, btnpaint1, btnpaint2, btnpaint3, btnpaint4, btnpaint5, btnpaint6, btnpaint7, btnpaint8, btnpaint9, btnpaint10, btnwheel1, btnwheel2, btnwheel3, btnwheel4, btnwheel5, btnwheel6, btnwheel7, btnwheel8, btnwheel9, btnwheel10, btnwheel11, btnwheel12, btnwheel13, btnwheel14;
    private GameObject CamChild;
    [HideInInspector]
    public bool EditWheels, EditPaint, EditGlass, EditLicensePlate;
    public GameObject PaintMenu;
    public GameObject WheelMenu;
    public GameObject NeonMenu;
    public GameObject CarMenu;
    public GameObject LicensePlateMenu;
    public GameObject GlassMenu;
    public GameObject SelectMenu;
    public GameObject IconHolder;
    [HideInInspector]
    public bool GlassMenuActive;
    [HideInInspector]
    public bool NeonMenuActive, PaintMenuActive, DecalMenuActive, WheelMenuActive, WheelColorMenuActive;
    [HideInInspector]
    public GameObject SelectedBody_1;
    public AudioClip ClickSound;
    public AudioClip BuySound;
    public AudioClip EditSound;
    public AudioClip PaintSound;
    public AudioClip TransitionSound;
    [HideInInspector]
    public AudioSource ClickSoundSource, EditSoundSource, PaintSoundSource, BuySoundSource;

    /// <summary>
    /// Found in Start by object name. Only its RandomLevels flag is read, to choose which scene
    /// SelectPlay loads.
    /// </summary>
    private MenuSettings MS;

    /// <summary>
    /// Item counts per category. Arrow navigation wraps within 1..Total, with two exceptions:
    /// decals run to TotalDecalAmmount + 1, and wheel colours reuse TotalPaintAmmount along with
    /// the btnpaint textures.
    /// </summary>
    public int TotalCarAmmount = 1;
    public int TotalWheelAmmount = 1;
    public int TotalPaintAmmount = 1;
    public int TotalDecalAmmount = 1;
    public int TotalNeonAmmount = 1;
    public int TotalGlassAmmount = 1;
    /// <summary>
    /// Number N of the spawned prefab Resources/Cars/Car_N. StartChangingCar keeps it in
    /// 1..TotalCarAmmount, and it is mirrored into saves.SelectedCar.
    /// </summary>
    public int SelectedCar = 1;
    [HideInInspector]
    public int OriginalSelectedCar = 1;
    public int SelectedWheels = 1;
    public int SelectedPaint = 1;
    public int SelectedDecals = 1;
    public int SelectedGlass = 1;
    public int SelectedWheelColor = 1;
    /// <summary>
    /// Every assignment in this class sets it to 1, and UnlockPaint charges only when it equals 1.
    /// </summary>
    public int SelectedBody = 1;
    /// <summary>
    /// Prices that UnlockCar and CheckCorrect read by reflection as Car_Cost_ plus SelectedCar.
    /// Each car number up to TotalCarAmmount needs a matching public field, or the lookup finds
    /// nothing.
    /// </summary>
    public int Car_Cost_1 = 100;
    public int Car_Cost_2 = 100;
    public int Car_Cost_3 = 100;
    public int Car_Cost_4 = 100;
    public int Car_Cost_5 = 100;
    public int Car_Cost_6 = 100;
    public int Car_Cost_7 = 100;
    public int Car_Cost_8 = 100;
    public int Car_Cost_9 = 100;
    public int Car_Cost_10 = 100;
    public int Car_Cost_11 = 100;
    public int Car_Cost_12 = 100;
    public int Car_Cost_13 = 100;
    public int Car_Cost_14 = 100;
    public int Car_Cost_15 = 100;
    public int Car_Cost_16 = 100;
    public int Car_Cost_17 = 100;
    public int Car_Cost_18 = 100;
    public int Car_Cost_19 = 100;
    public int Car_Cost_20 = 100;
    /// <summary>
    /// Flat prices per part category, the same for every item number in that category; the charge
    /// is taken from saves.Money by the matching Unlock method.
    /// </summary>
    public int PaintCost = 100;
    public int WheelCost = 100;
    public int GlassCost = 100;
    public int NeonCost = 100;
    public int WheelColorCost = 100;
    public int DecalsCost = 100;
    public int LicensePlateCost = 100;
    public string cps1 = "Car Order in Garage";
    public int Car_1_Position = 1;
    /// <summary>
    /// Fraction of the remaining gap the camera covers each frame. It isn't scaled by frame time,
    /// so easing takes a fixed number of frames rather than a fixed duration.
    /// </summary>
    private float CamSpeed = 0.15f;
    [HideInInspector]
    public bool EditCar = true;
    /// <summary>
    /// Camera poses per edit mode. x, y and z are target local Euler angles of CustomCam in
    /// degrees, and w is the target local z of its Main Camera child.
    /// </summary>
    private Vector4 PosEditWheels = new Vector4(56, 192, 7, -4);
    private Vector4 PosEditPaint = new Vector4(68, 169, 352, -6);
    private Vector4 PosEditLicensePlate = new Vector4(15, -94, 34, -4.5f);
    private Vector4 PosEditGlass = new Vector4(66, 221, 26, -4);
    private Vector4 PosEditCar = new Vector4(61, 219, 25, -6);

    /// <summary>
    /// Adds a new AudioSource to the main camera for one clip and returns it. Each call adds
    /// another component, so Start calls it once per clip. Loop and playOnAwake are off because
    /// playback is driven by PlayOneShot, and a dopplerLevel of 0 keeps the pitch steady.
    /// </summary>
    private AudioSource SetUpEngineAudioSource(AudioClip clip, float vol = 0.5f)
    {
        AudioSource source = Camera.main.gameObject.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = vol;
        source.loop = false;
        source.playOnAwake = false;
        source.minDistance = 5;
        source.dopplerLevel = 0;
        return source;
    }

    /// <summary>
    /// Hides the buy button after a car swap; the CheckCorrect that callers run next shows it again
    /// if the new car or its parts aren't owned.
    /// </summary>
    public void ResetVars()
    {
        Icon_Unlock.SetActive(false);
    }

    /// <summary>
    /// Order matters here. SetCar must spawn TempCar first, because CheckCorrect, which it calls,
    /// reads the spawned car's CarUserControl. SetupMenus then lays down the btncar baseline
    /// textures before ChangeMenu opens the selection menu.
    /// </summary>
    void Start()
    {
        MS = GameObject.Find("MENU_SETTINGS").GetComponent<MenuSettings>();
        ClickSoundSource = SetUpEngineAudioSource(ClickSound, 0.5f);
        EditSoundSource = SetUpEngineAudioSource(EditSound, 0.5f);
        PaintSoundSource = SetUpEngineAudioSource(PaintSound, 0.5f);
        BuySoundSource = SetUpEngineAudioSource(BuySound, 0.5f);
        // Resume with the car stored in the save.
        SelectedCar = saves.SelectedCar;
        // Copies the input's current text into the save, then writes the save's value back into
        // the input, so both end up holding the input's text.
        saves.LicensePlate = LicensePlateInput.GetComponent<UIInput>().value;
        // These PlayerPrefs flags are reset to these values each time this screen starts; the code
        // shown here doesn't read them.
        PlayerPrefs.SetInt("SpawnAtGarage", 1);
        PlayerPrefs.SetInt("PopOpen", 0);
        PlayerPrefs.SetInt("ActivateFlashBack", 0);
        LicensePlateInput.GetComponent<UIInput>().value = saves.LicensePlate;

        SetCar();
        SetupMenus();
        ChangeMenu("SelectMenu");
        GameObject obj = GameObject.Find("MoneyLabel");
        // Shows the balance with dot separators from TurnIntToString.
        obj.GetComponent<UILabel>().text = TurnIntToString(saves.Money);
    }



    /// <summary>
    /// Adds dots as thousands separators by inserting at fixed positions for strings of 4 to 9
    /// characters; any other length comes back as plain ToString. For 7 characters, 1234567 becomes
    /// 1.234567 after the first insert and 1.234.567 after the second, because the second index
    /// already counts the first dot.
    /// </summary>
    string TurnIntToString(int Number)
    {
        string outNumber = Number.ToString();
        // One dot is enough for 4 to 6 characters, placed so that three digits follow it: 1234
        // gives 1.234 and 12345 gives 12.345.
        if (outNumber.Length == 4)
        {
            outNumber = outNumber.Insert(1, ".");
        }
        else if (outNumber.Length == 5)
        {
            outNumber = outNumber.Insert(2, ".");
        }
        else if (outNumber.Length == 6)
        {
            outNumber = outNumber.Insert(3, ".");
        }
        else if (outNumber.Length == 7)
        {
            outNumber = outNumber.Insert(1, ".");
            outNumber = outNumber.Insert(5, ".");
        }
        else if (outNumber.Length == 8)
        {
            // For 8 characters, 12345678 becomes 12.345678 and then 12.345.678.
            outNumber = outNumber.Insert(2, ".");
            outNumber = outNumber.Insert(6, ".");
        }
        else if (outNumber.Length == 9)
        {
            outNumber = outNumber.Insert(3, ".");
            outNumber = outNumber.Insert(7, ".");
        }

        return outNumber;
    }



    /// <summary>
    /// Each frame runs four stages in order: Escape handling, mouse click dispatch, plate text
    /// mirroring and camera easing.
    /// </summary>
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The click sound plays on every Escape press, whatever happens next.
            ClickSoundSource.PlayOneShot(ClickSound);
            CheckCorrect();
            // Open dialogs close first, the rating prompt ahead of NMM, and a single press closes
            // only one thing.
            if (RGO.activeSelf)
            {
                RGO.SetActive(false);
                PlayerPrefs.SetInt("AskForRating", 0);
            }
            else if (NMM.activeSelf)
            {

                NMM.SetActive(false);
            }
            else if (CarCorrect)
            {
                if (SelectMenu.activeSelf)
                {
                    if (PlayerPrefs.GetInt("DisableAds") != 1)
                    {
                        Debug.Log("Out of customize 1 Ad");
                        saves.ShowAdvertisement();
                    }

                    // LoadSceneNumber tells the loading screen which scene to open; every exit in
                    // this class then starts the loading screen with OpenClose(2).
                    PlayerPrefs.SetInt("LoadSceneNumber", 3);
                    GameObject temp = GameObject.Find("NGUI_LoadingUP");
                    temp.GetComponent<LoadingScreen>().OpenClose(2);
                }
                else
                {
                    DecalMenuActive = false;
                    WheelColorMenuActive = false;
                    NeonMenuActive = false;
                    ChangeMenu("SelectMenu");
                }

            }
            else
            {
                // With an unowned selection, an unowned car is swapped back to OriginalSelectedCar
                // by respawning it. An owned car keeps its body and instead has BackToOriginal
                // called on its CarUserControl. The checks then run again so CarCorrect and the
                // badges match the restored state.
                if (!(bool)(saves.GetType().GetField("Bought_Car_" + SelectedCar).GetValue(saves)))
                {
                    SelectedCar = OriginalSelectedCar;
                    saves.SelectedCar = SelectedCar;
                    saves.LicensePlate = LicensePlateInput.GetComponent<UIInput>().value;
                    ChangeCar();
                    CheckCorrect();
                    CheckIcons();
                }
                else
                {
                    TempCar.GetComponent<CarUserControl>().BackToOriginal();
                    CheckCorrect();
                    CheckIcons();
                }
            }
        }


        // Clicks are detected by a physics raycast from the camera on the object named UICamera,
        // so clickable widgets need colliders. Everything below keys on the hit transform's name.
        Camera camera1 = GameObject.Find("UICamera").camera;
        RaycastHit hit = new RaycastHit();
        Ray ray = camera1.ScreenPointToRay(Input.mousePosition);
        // The tests below are separate ifs rather than an else chain. A hit has one name, but the
        // icon paging and icon click handlers also depend on which panel and sub-list flag are
        // active, so their guards must stay mutually exclusive.
        if (Input.GetMouseButtonDown(0))
        {
            if (Physics.Raycast(ray, out hit))
            {
                Debug.Log(hit.transform.name);
                if (hit.transform.name == "RewardAdsButton")
                {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    // SupersonicReward is set to 2 before the rewarded video is requested.
                    PlayerPrefs.SetInt("SupersonicReward", 2);
                    Supersonic.showRewardedVideo();
                }
                // Scene 6 loads either way. When the selection isn't fully owned, the saved car is
                // first set back to OriginalSelectedCar and BackToOriginal is called on the car,
                // so unowned choices aren't what the save holds on leaving.
                if (hit.transform.name == "Shop_btn")
                {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    CheckCorrect();
                    if (CarCorrect)
                    {

                        PlayerPrefs.SetInt("LoadSceneNumber", 6);
                        GameObject temp = GameObject.Find("NGUI_LoadingUP");
                        temp.GetComponent<LoadingScreen>().OpenClose(2);
                    }
                    else
                    {
                        saves.SelectedCar = OriginalSelectedCar;
                        TempCar.GetComponent<CarUserControl>().BackToOriginal();
                        PlayerPrefs.SetInt("LoadSceneNumber", 6);
                        GameObject temp = GameObject.Find("NGUI_LoadingUP");
                        temp.GetComponent<LoadingScreen>().OpenClose(2);
                    }
                }
                if (hit.transform.name == "more_btn")
                {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    saves.more_games_fun();
                }
                // StartChangingCar wraps numbers outside the range, so Previous from car 1 lands
                // on TotalCarAmmount and Next from the last car lands on 1.
                if (hit.transform.name == "PreviousCar")
                {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    StartChangingCar(SelectedCar - 1);
                }
                if (hit.transform.name == "NextCar")
                {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    StartChangingCar(SelectedCar + 1);
                }
                if (hit.transform.name == "PreviousWheel")
                {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    // Steps back one wheel with wrap. With 14 wheels, (1 + 14 - 2) % 14 + 1 gives
                    // 14 from wheel 1, and (5 + 12) % 14 + 1 gives 4 from wheel 5.
                    ChangeWheel((TempCar.GetComponent<CarUserControl>().SelectedWheels + TotalWheelAmmount - 2) % TotalWheelAmmount + 1);
                }
                if (hit.transform.name == "NextWheel")
                {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    // Next wraps from the last wheel to the first: with 14 wheels, 14 % 14 + 1 =
                    // 1.
                    ChangeWheel(TempCar.GetComponent<CarUserControl>().SelectedWheels % TotalWheelAmmount + 1);
                }

                if (hit.transform.name == "NextPaint")
                {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    ChangePaint(TempCar.GetComponent<CarUserControl>().SelectedPaint % TotalPaintAmmount + 1);
                }
                if (hit.transform.name == "PreviousPaint")
                {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    ChangePaint((TempCar.GetComponent<CarUserControl>().SelectedPaint + TotalPaintAmmount - 2) % TotalPaintAmmount + 1);
                }


                if (hit.transform.name == "NextDecal")
                {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    // Decals cycle over TotalDecalAmmount + 1 numbers, the same range ChangeDecal
                    // wraps to. With TotalDecalAmmount 13, Next from 14 is 14 % 14 + 1 = 1.
                    ChangeDecal(TempCar.GetComponent<CarUserControl>().SelectedDecals % (TotalDecalAmmount + 1) + 1);
                }
                if (hit.transform.name == "PreviousDecal")
                {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    // Previous uses -1 rather than -2 because the modulus is one larger. With
                    // TotalDecalAmmount 13, from 1 it gives (1 + 12) % 14 + 1 = 14, and from 5 it
                    // gives 17 % 14 + 1 = 4.
                    ChangeDecal((TempCar.GetComponent<CarUserControl>().SelectedDecals + TotalDecalAmmount - 1) % (TotalDecalAmmount + 1) + 1);
                }
                if (hit.transform.name == "NextWheelColor")
                {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    // Wheel colours share the paint count and palette, so they wrap on
                    // TotalPaintAmmount.
                    ChangeWheelColor(TempCar.GetComponent<CarUserControl>().SelectedWheelsColor % TotalPaintAmmount + 1);
                }
                if (hit.transform.name == "PreviousWheelColor")
                {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    ChangeWheelColor((TempCar.GetComponent<CarUserControl>().SelectedWheelsColor + TotalPaintAmmount - 2) % TotalPaintAmmount + 1);
                }

                if (hit.transform.name == "PreviousGlass")
                {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    ChangeGlass((TempCar.GetComponent<CarUserControl>().SelectedGlass + TotalGlassAmmount - 2) % TotalGlassAmmount + 1);
                }
                if (hit.transform.name == "NextGlass")
                {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    ChangeGlass(TempCar.GetComponent<CarUserControl>().SelectedGlass % TotalGlassAmmount + 1);
                }
                // Play starts only from the selection menu with everything owned. It saves the
                // car's customization through SaveCar, stores the plate text and shows an ad
                // unless DisableAds is 1.
                if (hit.transform.name == "SelectPlay")
                {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    CheckCorrect();
                    if (CarCorrect && SelectMenu.activeSelf)
                    {
                        TempCar.GetComponent<CarUserControl>().SaveCar();
                        saves.LicensePlate = LicensePlateInput.GetComponent<UIInput>().value;
                        if (PlayerPrefs.GetInt("DisableAds") != 1)
                        {
                            Debug.Log("Out of customize play btn Ad");
                            saves.ShowAdvertisement();
                        }
                        // With random levels on, play area and level are reset to 1 and scene 3 is
                        // loaded; otherwise scene 2 is loaded.
                        if (MS.RandomLevels)
                        {
                            saves.PlayArea = 1;
                            saves.current_lvl = 1;
                            PlayerPrefs.SetInt("LoadSceneNumber", 3);
                            GameObject temp = GameObject.Find("NGUI_LoadingUP");
                            temp.GetComponent<LoadingScreen>().OpenClose(2);
                        }
                        else
                        {
                            PlayerPrefs.SetInt("LoadSceneNumber", 2);
                            GameObject temp = GameObject.Find("NGUI_LoadingUP");
                            temp.GetComponent<LoadingScreen>().OpenClose(2);
                        }
                    }
                }
                // Same precedence and actions as the Escape handler above, including the ad before
                // leaving from the selection menu and the revert when something isn't owned.
                if (hit.transform.name == "BackButton")
                {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    CheckCorrect();
                    if (RGO.activeSelf)
                    {
                        RGO.SetActive(false);
                        PlayerPrefs.SetInt("AskForRating", 0);
                    }
                    else if (NMM.activeSelf)
                    {
                        NMM.SetActive(false);
                    }
                    else if (CarCorrect)
                    {
                        if (SelectMenu.activeSelf)
                        {
                            if (PlayerPrefs.GetInt("DisableAds") != 1)
                            {
                                Debug.Log("Out of customize 2 Ad");
                                saves.ShowAdvertisement();
                            }

                            PlayerPrefs.SetInt("LoadSceneNumber", 3);
                            GameObject temp = GameObject.Find("NGUI_LoadingUP");
                            temp.GetComponent<LoadingScreen>().OpenClose(2);
                        }
                        else
                        {
                            DecalMenuActive = false;
                            WheelColorMenuActive = false;
                            NeonMenuActive = false;
                            ChangeMenu("SelectMenu");
                        }

                    }
                    else
                    {
                        if (!(bool)(saves.GetType().GetField("Bought_Car_" + SelectedCar).GetValue(saves)))
                        {
                            SelectedCar = OriginalSelectedCar;
                            saves.SelectedCar = SelectedCar;
                            saves.LicensePlate = LicensePlateInput.GetComponent<UIInput>().value;
                            ChangeCar();
                            CheckCorrect();
                            CheckIcons();
                        }
                        else
                        {
                            TempCar.GetComponent<CarUserControl>().BackToOriginal();
                            CheckCorrect();
                            CheckIcons();
                        }
                    }
                }
                // Done returns to the selection menu only when everything shown is owned.
                // Otherwise nothing happens, and the buy button that CheckCorrect showed stays
                // visible.
                if (hit.transform.name == "DoneButton")
                {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    CheckCorrect();
                    if (CarCorrect)
                    {
                        DecalMenuActive = false;
                        WheelColorMenuActive = false;
                        NeonMenuActive = false;
                        ChangeMenu("SelectMenu");
                    }
                }
                // Buys whatever the open panel and sub-list point at. Each Unlock method charges
                // for the item currently applied to the car, not for an icon, so the player must
                // first select the item.
                if (hit.transform.name == "Icon_Unlock")
                {
                    if (PaintMenu.activeSelf && PaintMenuActive)
                    {
                        UnlockPaint();
                    }
                    if (PaintMenu.activeSelf && DecalMenuActive)
                    {
                        UnlockDecal();
                    }
                    if (CarMenu.activeSelf)
                    {
                        UnlockCar();
                    }
                    if (WheelMenu.activeSelf && WheelMenuActive)
                    {
                        UnlockWheel();
                    }
                    if (WheelMenu.activeSelf && WheelColorMenuActive)
                    {
                        UnlockWheelColor();
                    }
                    if (GlassMenu.activeSelf && GlassMenuActive)
                    {
                        UnlockGlass();
                    }
                    if (GlassMenu.activeSelf && NeonMenuActive)
                    {
                        UnlockNeon();
                    }
                }

                // Plate purchase, like every submenu button below, needs CarCorrect, which means
                // the player must buy or revert the current selection before doing anything else.
                if (hit.transform.name == "LicensePlateUnlock" && CarCorrect)
                {
                    UnlockLicensePlate();
                }

                if (hit.transform.name == "SelectCarMenu" && CarCorrect)
                {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    ChangeMenu("CarMenu");
                }

                if (hit.transform.name == "SelectLicensePlateMenu" && CarCorrect)
                {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    ChangeMenu("LicensePlateMenu");
                }


                if (hit.transform.name == "SelectGlassMenu" && CarCorrect)
                {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    ChangeMenu("GlassMenu");
                }

                if (hit.transform.name == "SelectPaintMenu" && CarCorrect)
                {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    ChangeMenu("PaintMenu");
                }
                if (hit.transform.name == "SelectWheelMenu" && CarCorrect)
                {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    ChangeMenu("WheelMenu");
                }
                if (hit.transform.name == "SelectDecalsMenu" && CarCorrect)
                {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    ChangeMenu("DecalMenu");
                }

                // Opens paint for body 1, the only body number used here.
                if (hit.transform.name == "SelectedBody_1" && CarCorrect)
                {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    SelectedBody = 1;
                    ChangeMenu("PaintMenu");
                }

                // ChangeMenu already sets these two flags for WheelMenu; they are set again here
                // after it returns.
                if (hit.transform.name == "SelectWheelB" && CarCorrect)
                {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    ChangeMenu("WheelMenu");
                    WheelMenuActive = true;
                    WheelColorMenuActive = false;
                }
                // Wheel colour shares the WheelMenu panel with wheels; the flags chosen here make
                // later icon clicks, paging and unlocks treat the panel as the colour list.
                if (hit.transform.name == "SelectWheelColorB" && CarCorrect)
                {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    ChangeMenu("WheelColorMenu");
                    WheelColorMenuActive = true;
                    WheelMenuActive = false;
                }
                if (hit.transform.name == "SelectGlassB" && CarCorrect)
                {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    ChangeMenu("GlassMenu");
                }
                if (hit.transform.name == "SelectNeonB" && CarCorrect)
                {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    ChangeMenu("NeonMenu");
                }

                // Left and right arrows move the six icons by one item, and SetIcons receives the
                // texture prefix for the open list. Decal paging is tested first; the paint block
                // below also serves the wheel colour list, because that list uses paint textures.
                if (DecalMenuActive)
                {
                    if (hit.transform.name == "Icon_Left")
                    {
                        ClickSoundSource.PlayOneShot(ClickSound);
                        SetIcons("btndecail", -1, "btndecail");
                    }
                    if (hit.transform.name == "Icon_Right")
                    {
                        ClickSoundSource.PlayOneShot(ClickSound);
                        SetIcons("btndecail", 1, "btndecail");
                    }
                }
                if ((!DecalMenuActive && PaintMenu.activeSelf) || WheelColorMenuActive)
                {
                    if (hit.transform.name == "Icon_Left")
                    {
                        ClickSoundSource.PlayOneShot(ClickSound);
                        SetIcons("btnpaint", -1, "btnpaint");
                    }
                    if (hit.transform.name == "Icon_Right")
                    {
                        ClickSoundSource.PlayOneShot(ClickSound);
                        SetIcons("btnpaint", 1, "btnpaint");
                    }
                }
                if (WheelMenu.activeSelf && !WheelColorMenuActive)
                {
                    if (hit.transform.name == "Icon_Left")
                    {
                        ClickSoundSource.PlayOneShot(ClickSound);
                        SetIcons("btnwheel", -1, "btnwheel");
                    }
                    if (hit.transform.name == "Icon_Right")
                    {
                        ClickSoundSource.PlayOneShot(ClickSound);
                        SetIcons("btnwheel", 1, "btnwheel");
                    }
                }
                if (GlassMenu.activeSelf && GlassMenuActive)
                {
                    if (hit.transform.name == "Icon_Left")
                    {
                        ClickSoundSource.PlayOneShot(ClickSound);
                        SetIcons("btnglass", -1, "btnglass");
                    }
                    if (hit.transform.name == "Icon_Right")
                    {
                        ClickSoundSource.PlayOneShot(ClickSound);
                        SetIcons("btnglass", 1, "btnglass");
                    }
                }
                if (GlassMenu.activeSelf && NeonMenuActive)
                {
                    if (hit.transform.name == "Icon_Left")
                    {
                        ClickSoundSource.PlayOneShot(ClickSound);
                        SetIcons("btnneon", -1, "btnneon");
                    }
                    if (hit.transform.name == "Icon_Right")
                    {
                        ClickSoundSource.PlayOneShot(ClickSound);
                        SetIcons("btnneon", 1, "btnneon");
                    }
                }

                if (CarMenu.activeSelf)
                {
                    if (hit.transform.name == "Icon_Left")
                    {
                        ClickSoundSource.PlayOneShot(ClickSound);
                        SetIcons("btncar", -1, "btncar");
                    }
                    if (hit.transform.name == "Icon_Right")
                    {
                        ClickSoundSource.PlayOneShot(ClickSound);
                        SetIcons("btncar", 1, "btncar");
                    }
                }
                // Turns the clicked slot into an item number taken from its texture name. The last
                // two characters are used if they parse as an integer, otherwise the last one.
                // btnpaint10 gives 10, while btnpaint7 gives t7, which fails to parse, so 7 is
                // used.
                if (hit.transform.name == "Icon_1" || hit.transform.name == "Icon_2" || hit.transform.name == "Icon_3" || hit.transform.name == "Icon_4" || hit.transform.name == "Icon_5" || hit.transform.name == "Icon_6")
                {
                    int ItemNum = 0;
                    if (hit.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length > 1)
                    {
                        if (int.TryParse(hit.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Substring(hit.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length - 2), out ItemNum))
                        {
                            ItemNum = ItemNum;
                        }
                        else
                        {
                            ItemNum = int.Parse(hit.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Substring(hit.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length - 1));
                        }
                    }
                    else
                    {
                        ItemNum = int.Parse(hit.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Substring(hit.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length - 1));
                    }
                    // Picks the sound and Change method from the open panel and sub-list; the
                    // first matching branch wins, and cars go through StartChangingCar so the
                    // number wraps and the car respawns.
                    if (PaintMenu.activeSelf && PaintMenuActive)
                    {
                        PaintSoundSource.PlayOneShot(PaintSound);
                        ChangePaint(ItemNum);
                    }
                    else if (PaintMenu.activeSelf && DecalMenuActive)
                    {
                        PaintSoundSource.PlayOneShot(PaintSound);
                        ChangeDecal(ItemNum);
                    }
                    else if (CarMenu.activeSelf)
                    {
                        EditSoundSource.PlayOneShot(EditSound);
                        StartChangingCar(ItemNum);
                    }
                    else if (WheelMenu.activeSelf && WheelMenuActive)
                    {
                        EditSoundSource.PlayOneShot(EditSound);
                        ChangeWheel(ItemNum);
                    }
                    else if (WheelMenu.activeSelf && WheelColorMenuActive)
                    {
                        PaintSoundSource.PlayOneShot(PaintSound);
                        ChangeWheelColor(ItemNum);
                    }
                    else if (GlassMenu.activeSelf && GlassMenuActive)
                    {
                        EditSoundSource.PlayOneShot(EditSound);
                        ChangeGlass(ItemNum);
                    }
                    else if (GlassMenu.activeSelf && NeonMenuActive)
                    {
                        EditSoundSource.PlayOneShot(EditSound);
                        ChangeNeon(ItemNum);
                    }
                }

                if (SpecialOffer.activeSelf)
                {
                    if (hit.transform.name == "OfferBG")
                    {
                        BuySoundSource.PlayOneShot(BuySound);
                        // salecoins is set to 100000 before the pack_9 purchase is started through
                        // Unibiller; the money label is then redrawn from saves.Money and the
                        // popup closes.
                        PlayerPrefs.SetInt("salecoins", 100000);
                        Unibiller.initiatePurchase("pack_9", string.Empty);
                        GameObject temp = GameObject.Find("MoneyLabel");
                        temp.GetComponent<UILabel>().text = TurnIntToString(saves.Money);
                        SpecialOffer.SetActive(false);
                    }
                    if (hit.transform.name == "OfferQuit")
                    {
                        SpecialOffer.SetActive(false);
                    }
                }
                if (LimitedOffer.activeSelf)
                {
                    if (hit.transform.name == "LimitedBG")
                    {
                        BuySoundSource.PlayOneShot(BuySound);
                        PlayerPrefs.SetInt("salecoins", 100000);
                        Unibiller.initiatePurchase("pack_10", string.Empty);
                        // Besides starting the pack_10 purchase, this sets saletime to 0 in
                        // PlayerPrefs before refreshing the label and closing the popup.
                        PlayerPrefs.SetInt("saletime", 0);
                        GameObject temp = GameObject.Find("MoneyLabel");
                        temp.GetComponent<UILabel>().text = TurnIntToString(saves.Money);
                        LimitedOffer.SetActive(false);
                    }
                    if (hit.transform.name == "LimitedQuit")
                    {
                        LimitedOffer.SetActive(false);
                    }
                }
                if (RGO.activeSelf)
                {
                    if (hit.transform.name == "Rate_Yes")
                    {
                        ClickSoundSource.PlayOneShot(ClickSound);
                        PlayerPrefs.SetInt("AskForRating", 2);
                        RGO.SetActive(false);
                    }
                    if (hit.transform.name == "Rate_Later")
                    {
                        ClickSoundSource.PlayOneShot(ClickSound);
                        PlayerPrefs.SetInt("AskForRating", 0);
                        RGO.SetActive(false);
                    }
                    if (hit.transform.name == "Rate_Never")
                    {
                        ClickSoundSource.PlayOneShot(ClickSound);
                        PlayerPrefs.SetInt("AskForRating", 2);
                        RGO.SetActive(false);
                    }
                }
                // Money_Yes calls BackToOriginal on the car and loads scene 6, the same scene
                // Shop_btn opens; Money_No only closes the dialog.
                if (NMM.activeSelf)
                {
                    if (hit.transform.name == "Money_No")
                    {
                        ClickSoundSource.PlayOneShot(ClickSound);
                        NMM.SetActive(false);
                    }
                    if (hit.transform.name == "Money_Yes")
                    {
                        ClickSoundSource.PlayOneShot(ClickSound);
                        TempCar.GetComponent<CarUserControl>().BackToOriginal();
                        PlayerPrefs.SetInt("LoadSceneNumber", 6);
                        GameObject temp = GameObject.Find("NGUI_LoadingUP");
                        temp.GetComponent<LoadingScreen>().OpenClose(2);
                    }
                }
            }
        }


        // Copies the input onto both plate TextMesh objects every frame while the plate menu is
        // open, so typed text shows on the car as it is entered.
        if (LicensePlateMenu.activeSelf)
        {
            LicensePlateFront.GetComponent<TextMesh>().text = LicensePlateInput.GetComponent<UIInput>().value;
            LicensePlateBack.GetComponent<TextMesh>().text = LicensePlateInput.GetComponent<UIInput>().value;
        }

        // Each Edit block clears the other flags and eases toward its own pose. The blocks run in
        // a fixed order, so when several flags are set in one frame, the first block in this order
        // keeps its flag and the rest are cleared.
        if (EditCar)
        {
            // The child camera is looked up by the name Main Camera on every frame that an edit
            // move is active.
            CamChild = CustomCam.transform.Find("Main Camera").gameObject;
            EditWheels = false;
            EditPaint = false;
            EditLicensePlate = false;
            EditGlass = false;
            // LerpAngle moves each axis 15% of the shortest angular gap per frame. A 4-degree gap
            // shrinks as 4 × 0.85^n, which drops below 1 after 9 frames (0.93).
            CustomCam.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(CustomCam.transform.localEulerAngles.x, PosEditCar.x, CamSpeed), Mathf.LerpAngle(CustomCam.transform.localEulerAngles.y, PosEditCar.y, CamSpeed), Mathf.LerpAngle(CustomCam.transform.localEulerAngles.z, PosEditCar.z, CamSpeed));
            // Only local z is eased; x and y of the child camera are forced to 0.
            CamChild.transform.localPosition = new Vector3(0, 0, Mathf.Lerp(CamChild.transform.localPosition.z, PosEditCar.w, CamSpeed));

            // The flag clears only when all three angles and the distance are each within
            // RoughlyEqual's tolerance of the target, with the angles read back from
            // localEulerAngles.
            if (RoughlyEqual(CustomCam.transform.localEulerAngles.x, PosEditCar.x))
            {
                if (RoughlyEqual(CustomCam.transform.localEulerAngles.y, PosEditCar.y))
                {
                    if (RoughlyEqual(CustomCam.transform.localEulerAngles.z, PosEditCar.z))
                    {
                        if (RoughlyEqual(CamChild.transform.localPosition.z, PosEditCar.w))
                        {
                            EditCar = false;
                        }
                    }
                }
            }
        }

        if (EditPaint)
        {
            CamChild = CustomCam.transform.Find("Main Camera").gameObject;
            EditWheels = false;
            EditLicensePlate = false;
            EditGlass = false;
            EditCar = false;
            CustomCam.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(CustomCam.transform.localEulerAngles.x, PosEditPaint.x, CamSpeed), Mathf.LerpAngle(CustomCam.transform.localEulerAngles.y, PosEditPaint.y, CamSpeed), Mathf.LerpAngle(CustomCam.transform.localEulerAngles.z, PosEditPaint.z, CamSpeed));
            CamChild.transform.localPosition = new Vector3(0, 0, Mathf.Lerp(CamChild.transform.localPosition.z, PosEditPaint.w, CamSpeed));

            if (RoughlyEqual(CustomCam.transform.localEulerAngles.x, PosEditPaint.x))
            {
                if (RoughlyEqual(CustomCam.transform.localEulerAngles.y, PosEditPaint.y))
                {
                    if (RoughlyEqual(CustomCam.transform.localEulerAngles.z, PosEditPaint.z))
                    {
                        if (RoughlyEqual(CamChild.transform.localPosition.z, PosEditPaint.w))
                        {
                            EditPaint = false;
                        }
                    }
                }
            }
        }


        if (EditWheels)
        {
            CamChild = CustomCam.transform.Find("Main Camera").gameObject;
            EditPaint = false;
            EditLicensePlate = false;
            EditGlass = false;
            EditCar = false;
            CustomCam.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(CustomCam.transform.localEulerAngles.x, PosEditWheels.x, CamSpeed), Mathf.LerpAngle(CustomCam.transform.localEulerAngles.y, PosEditWheels.y, CamSpeed), Mathf.LerpAngle(CustomCam.transform.localEulerAngles.z, PosEditWheels.z, CamSpeed));
            CamChild.transform.localPosition = new Vector3(0, 0, Mathf.Lerp(CamChild.transform.localPosition.z, PosEditWheels.w, CamSpeed));

            if (RoughlyEqual(CustomCam.transform.localEulerAngles.x, PosEditWheels.x))
            {
                if (RoughlyEqual(CustomCam.transform.localEulerAngles.y, PosEditWheels.y))
                {
                    if (RoughlyEqual(CustomCam.transform.localEulerAngles.z, PosEditWheels.z))
                    {
                        if (RoughlyEqual(CamChild.transform.localPosition.z, PosEditWheels.w))
                        {
                            EditWheels = false;
                        }
                    }
                }
            }
        }

        if (EditGlass)
        {
            CamChild = CustomCam.transform.Find("Main Camera").gameObject;
            EditWheels = false;
            EditPaint = false;
            EditLicensePlate = false;
            EditCar = false;
            CustomCam.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(CustomCam.transform.localEulerAngles.x, PosEditGlass.x, CamSpeed), Mathf.LerpAngle(CustomCam.transform.localEulerAngles.y, PosEditGlass.y, CamSpeed), Mathf.LerpAngle(CustomCam.transform.localEulerAngles.z, PosEditGlass.z, CamSpeed));
            CamChild.transform.localPosition = new Vector3(0, 0, Mathf.Lerp(CamChild.transform.localPosition.z, PosEditGlass.w, CamSpeed));

            if (RoughlyEqual(CustomCam.transform.localEulerAngles.x, PosEditGlass.x))
            {
                if (RoughlyEqual(CustomCam.transform.localEulerAngles.y, PosEditGlass.y))
                {
                    if (RoughlyEqual(CustomCam.transform.localEulerAngles.z, PosEditGlass.z))
                    {
                        if (RoughlyEqual(CamChild.transform.localPosition.z, PosEditGlass.w))
                        {
                            EditGlass = false;
                        }
                    }
                }
            }
        }

        if (EditLicensePlate)
        {
            CamChild = CustomCam.transform.Find("Main Camera").gameObject;
            EditWheels = false;
            EditPaint = false;
            EditGlass = false;
            EditCar = false;
            CustomCam.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(CustomCam.transform.localEulerAngles.x, PosEditLicensePlate.x, CamSpeed), Mathf.LerpAngle(CustomCam.transform.localEulerAngles.y, PosEditLicensePlate.y, CamSpeed), Mathf.LerpAngle(CustomCam.transform.localEulerAngles.z, PosEditLicensePlate.z, CamSpeed));
            CamChild.transform.localPosition = new Vector3(0, 0, Mathf.Lerp(CamChild.transform.localPosition.z, PosEditLicensePlate.w, CamSpeed));

            if (RoughlyEqual(CustomCam.transform.localEulerAngles.x, PosEditLicensePlate.x))
            {
                if (RoughlyEqual(CustomCam.transform.localEulerAngles.y, PosEditLicensePlate.y))
                {
                    if (RoughlyEqual(CustomCam.transform.localEulerAngles.z, PosEditLicensePlate.z))
                    {
                        if (RoughlyEqual(CamChild.transform.localPosition.z, PosEditLicensePlate.w))
                        {
                            EditLicensePlate = false;
                        }
                    }
                }
            }
        }

    }

    /// <summary>
    /// Hides every panel and the icon holder, then puts btncar1 to btncar6 back on the six slots.
    /// This baseline is what lets ChangeMenu start each list at items 1 to 6: SetIcons with dir 0
    /// reads those numbers back and swaps in the new prefix.
    /// </summary>
    public void SetupMenus()
    {
        IconHolder.SetActive(false);
        PaintMenu.SetActive(false);
        WheelMenu.SetActive(false);
        NeonMenu.SetActive(false);
        LicensePlateMenu.SetActive(false);
        GlassMenu.SetActive(false);
        CarMenu.SetActive(false);
        SelectMenu.SetActive(false);
        SetIcons(string.Empty, 0, string.Empty, true);

        for (int i = 1; i <= 6; i++)
        {
            GameObject Icon = (GameObject)GetType().GetField("Icon_" + i).GetValue(this);
            Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture = (Texture2D)GetType().GetField("btncar" + i).GetValue(this);
        }
    }

    /// <summary>
    /// Returns to the baseline with SetupMenus, then shows the named panel, sets its sub-list flags
    /// and camera mode, and loads its icon textures. A name that matches no branch leaves every
    /// panel hidden, with only the icon holder and Done button showing.
    /// </summary>
    public void ChangeMenu(string Name)
    {
        SetupMenus();
        IconHolder.SetActive(true);
        DoneB.SetActive(true);

        if (Name == "PaintMenu")
        {
            PaintMenuActive = true;
            DecalMenuActive = false;
            PaintMenu.SetActive(true);
            PaintMenuActive = true;
            DecalMenuActive = false;
            EditPaint = true;
            SelectedBody_1.SetActive(true);
            SelectedBody = 1;
            // Loads btnpaint1 to btnpaint6 over the baseline numbers.
            SetIcons("btnpaint", 0, "btnpaint");
            Icon_Left.SetActive(true);
            Icon_Right.SetActive(true);
        }
        if (Name == "DecalMenu")
        {
            PaintMenuActive = false;
            DecalMenuActive = true;
            PaintMenu.SetActive(true);
            SetIcons("btndecail", 0, "btndecail");
            Icon_Left.SetActive(true);
            Icon_Right.SetActive(true);
        }
        if (Name == "WheelMenu")
        {
            WheelMenuActive = true;
            WheelColorMenuActive = false;
            WheelMenu.SetActive(true);
            EditWheels = true;
            SetIcons("btnwheel", 0, "btnwheel");
            Icon_Left.SetActive(true);
            Icon_Right.SetActive(true);
        }
        if (Name == "WheelColorMenu")
        {
            WheelMenuActive = false;
            WheelColorMenuActive = true;
            WheelMenu.SetActive(true);
            EditWheels = true;
            // The wheel colour list shows paint textures and uses the paint count.
            SetIcons("btnpaint", 0, "btnpaint");
            Icon_Left.SetActive(true);
            Icon_Right.SetActive(true);
        }
        // Plate editing is enabled only when saves.CustomLicensePlate is set. The arrows and icon
        // holder are hidden here because the plate has no icon list.
        if (Name == "LicensePlateMenu")
        {

            LicensePlateMenu.SetActive(true);
            EditLicensePlate = true;

            if (saves.CustomLicensePlate)
            {
                PlateUnlock.SetActive(true);
                PlateLock.SetActive(false);
                LicensePlateInput.GetComponent<UIInput>().enabled = true;
            }
            else
            {
                PlateUnlock.SetActive(false);
                PlateLock.SetActive(true);
                LicensePlateInput.GetComponent<UIInput>().enabled = false;
            }

            Icon_Left.SetActive(false);
            Icon_Right.SetActive(false);
            IconHolder.SetActive(false);
        }
        // Glass and neon share both panels; the rest of the class tests GlassMenu.activeSelf as
        // the panel check for either list, and the sub-list flags set here tell them apart.
        if (Name == "GlassMenu")
        {
            NeonMenu.SetActive(true);
            GlassMenu.SetActive(true);
            GlassMenuActive = true;
            NeonMenuActive = false;
            EditGlass = true;
            SetIcons("btnglass", 0, "btnglass");
            Icon_Left.SetActive(true);
            Icon_Right.SetActive(true);
        }
        if (Name == "NeonMenu")
        {
            NeonMenu.SetActive(true);
            GlassMenu.SetActive(true);
            GlassMenuActive = false;
            NeonMenuActive = true;
            EditGlass = true;
            SetIcons("btnneon", 0, "btnneon");
            Icon_Left.SetActive(true);
            Icon_Right.SetActive(true);
        }
        if (Name == "CarMenu")
        {
            CarMenu.SetActive(true);
            EditCar = true;
            SetIcons("btncar", 0, "btncar");
            Icon_Left.SetActive(true);
            Icon_Right.SetActive(true);
        }
        // Hides Done and the icon row, and eases the camera back to the car pose.
        if (Name == "SelectMenu")
        {
            DoneB.SetActive(false);
            IconHolder.SetActive(false);
            SelectMenu.SetActive(true);
            EditCar = true;
        }
    }

    /// <summary>
    /// Refreshes the six slots for list men. Each slot's item number is shifted by dir (-1, 0 or
    /// 1), and the texture named adi plus the new number is loaded by reflection. A dir of 0 keeps
    /// the numbers and only swaps the prefix, which is how ChangeMenu starts a list. Scrolling
    /// moves one item at a time. A break on slot 1 leaves every texture unchanged, so each scroll
    /// is all or nothing.
    /// </summary>
    public void SetIcons(string men, int dir, string adi, bool Reset = false)
    {
        int CurrentNum = 0;
        int Index = 0;
        // Reset only counts when adi holds real text, so an empty or single-space prefix skips the
        // whole refresh.
        if (men == "btnpaint" || men == "btndecail" || men == "btnneon" || men == "btnwheel" || men == "btnglass" || men == "btncar" || (Reset && adi != string.Empty && adi != " "))
        {
            for (int i = 1; i <= 6; i++)
            {
                GameObject Icon = (GameObject)GetType().GetField("Icon_" + i).GetValue(this);
                Icon.transform.Find("Background").GetComponent<UITexture>().enabled = true;
                // Slot size depends on the list: 90×90 for wheels and neon, 110×85 for paint,
                // 148×108 for decals, and 137×137 for everything else, including cars and glass.
                if (men == "btnwheel" || men == "btnneon")
                {
                    Icon.transform.Find("Background").GetComponent<UITexture>().width = 90;
                    Icon.transform.Find("Background").GetComponent<UITexture>().height = 90;
                }
                else if (men == "btnpaint")
                {
                    Icon.transform.Find("Background").GetComponent<UITexture>().width = 110;
                    Icon.transform.Find("Background").GetComponent<UITexture>().height = 85;
                }
                else if (men == "btndecail")
                {
                    Icon.transform.Find("Background").GetComponent<UITexture>().width = 148;
                    Icon.transform.Find("Background").GetComponent<UITexture>().height = 108;
                }
                else
                {
                    Icon.transform.Find("Background").GetComponent<UITexture>().width = 137;
                    Icon.transform.Find("Background").GetComponent<UITexture>().height = 137;
                }

                // Reset puts the car icons back, btncar1 to btncar6 in slot order.
                if (Reset)
                {

                    Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture = (Texture2D)GetType().GetField("btncar" + i).GetValue(this);
                }
                else
                {
                    // Reads the slot's current number from its texture name, the same way the icon
                    // click handler does.
                    if (Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length > 1)
                    {
                        if (int.TryParse(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Substring(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length - 2), out Index))
                        {
                            CurrentNum = Index;
                        }
                        else
                        {
                            CurrentNum = int.Parse(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Substring(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length - 1));
                        }
                    }
                    else
                    {
                        CurrentNum = int.Parse(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Substring(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length - 1));
                    }
                    // Left scrolling stops once the first slot shows item 1, so the row never
                    // shows numbers below 1.
                    if (dir == -1 && i == 1 && CurrentNum <= 1)
                    {
                        break;
                    }
                    else if (CarMenu.activeSelf)
                    {
                        // Right scrolling stops when the whole list fits in six slots, or when the
                        // first slot plus 6 would pass the total. With 10 cars the first slot can
                        // advance from 4 to 5, showing 5 to 10; a further right click stops
                        // because 5 + 6 > 10.
                        if (dir == 1 && TotalCarAmmount <= 6)
                        {
                            break;
                        }
                        if (dir == 1 && i == 1 && CurrentNum + 6 > TotalCarAmmount)
                        {
                            break;
                        }
                        // Slot positions past the total are hidden, which only happens when a list
                        // has fewer than six items.
                        if (i > TotalCarAmmount)
                        {
                            Icon.transform.Find("Background").GetComponent<UITexture>().enabled = false;
                        }
                        else
                        {
                            // The field name is the prefix plus the shifted number; for example,
                            // btncar with 4 and dir 1 gives btncar5.
                            Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture = (Texture2D)GetType().GetField(adi + string.Empty + (CurrentNum + dir)).GetValue(this);
                        }
                    }
                    else if (WheelMenu.activeSelf && WheelMenuActive)
                    {
                        if (dir == 1 && TotalWheelAmmount <= 6)
                        {
                            break;
                        }
                        if (dir == 1 && i == 1 && CurrentNum + 6 > TotalWheelAmmount)
                        {
                            break;
                        }
                        if (i > TotalWheelAmmount)
                        {
                            Icon.transform.Find("Background").GetComponent<UITexture>().enabled = false;
                        }
                        else
                        {
                            Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture = (Texture2D)GetType().GetField(adi + string.Empty + (CurrentNum + dir)).GetValue(this);
                        }
                    }

                    else if (WheelMenu.activeSelf && WheelColorMenuActive)
                    {
                        if (dir == 1 && TotalPaintAmmount <= 6)
                        {
                            break;
                        }
                        if (dir == 1 && i == 1 && CurrentNum + 6 > TotalPaintAmmount)
                        {
                            break;
                        }
                        if (i > TotalPaintAmmount)
                        {
                            Icon.transform.Find("Background").GetComponent<UITexture>().enabled = false;
                        }
                        else
                        {
                            Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture = (Texture2D)GetType().GetField(adi + string.Empty + (CurrentNum + dir)).GetValue(this);
                        }
                    }
                    else if (PaintMenu.activeSelf && !DecalMenuActive)
                    {
                        if (dir == 1 && TotalPaintAmmount <= 6)
                        {
                            break;
                        }
                        if (dir == 1 && i == 1 && CurrentNum + 6 > TotalPaintAmmount)
                        {
                            break;
                        }
                        if (i > TotalPaintAmmount)
                        {
                            Icon.transform.Find("Background").GetComponent<UITexture>().enabled = false;
                        }
                        else
                        {
                            Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture = (Texture2D)GetType().GetField(adi + string.Empty + (CurrentNum + dir)).GetValue(this);
                        }
                    }
                    else if (PaintMenu.activeSelf && DecalMenuActive)
                    {
                        if (dir == 1 && TotalDecalAmmount <= 6)
                        {
                            break;
                        }
                        if (dir == 1 && i == 1 && CurrentNum + 6 > TotalDecalAmmount)
                        {
                            break;
                        }
                        if (i > TotalDecalAmmount)
                        {
                            Icon.transform.Find("Background").GetComponent<UITexture>().enabled = false;
                        }
                        else
                        {
                            Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture = (Texture2D)GetType().GetField(adi + string.Empty + (CurrentNum + dir)).GetValue(this);
                        }
                    }

                    else if (GlassMenu.activeSelf && !NeonMenuActive)
                    {
                        if (dir == 1 && TotalGlassAmmount <= 6)
                        {
                            break;
                        }
                        if (dir == 1 && i == 1 && CurrentNum + 6 > TotalGlassAmmount)
                        {
                            break;
                        }
                        if (i > TotalGlassAmmount)
                        {
                            Icon.transform.Find("Background").GetComponent<UITexture>().enabled = false;
                        }
                        else
                        {
                            Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture = (Texture2D)GetType().GetField(adi + string.Empty + (CurrentNum + dir)).GetValue(this);
                        }
                    }
                    else if (GlassMenu.activeSelf && NeonMenuActive)
                    {
                        if (dir == 1 && TotalNeonAmmount <= 6)
                        {
                            break;
                        }
                        if (dir == 1 && i == 1 && CurrentNum + 6 > TotalNeonAmmount)
                        {
                            break;
                        }
                        if (i > TotalNeonAmmount)
                        {
                            Icon.transform.Find("Background").GetComponent<UITexture>().enabled = false;
                        }
                        else
                        {
                            Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture = (Texture2D)GetType().GetField(adi + string.Empty + (CurrentNum + dir)).GetValue(this);
                        }
                    }
                }
                // CheckIcons runs after each slot, so a single call redraws the badges up to six
                // times, and the last run reflects the whole updated row.
                CheckIcons();
            }
        }
    }


    /// <summary>
    /// Charges LicensePlateCost, records the plate unlock on the save for the current car, writes
    /// the save and reopens the plate menu so the lock, the input and the buy button match the new
    /// state.
    /// </summary>
    public void UnlockLicensePlate()
    {
        if (saves.Money >= LicensePlateCost)
        {
            // FirstSpend is set on the first successful purchase and left true afterwards; every
            // Unlock method does the same.
            if (!saves.FirstSpend)
            {
                saves.FirstSpend = true;
            }
            BuySoundSource.PlayOneShot(BuySound);
            saves.UnlockItem("LicensePlate", 1, SelectedCar);
            saves.DecreaseMoney(LicensePlateCost);
            saves.save_on_android();
            PlateUnlock.SetActive(false);
            LicensePlateInput.GetComponent<UIInput>().enabled = true;
            CheckCorrect();
            GameObject temp = GameObject.Find("MoneyLabel");
            temp.GetComponent<UILabel>().text = TurnIntToString(saves.Money);
            PlateUnlock.SetActive(false);
            // Reopening through ChangeMenu re-reads saves.CustomLicensePlate to pick PlateUnlock
            // or PlateLock and to enable the input.
            ChangeMenu("LicensePlateMenu");
            GameObject google = GameObject.Find("GoogleGamesManager");
            google.GetComponent<GoogleScript>().CheckAchievements();
        }
        else
        {
            NMM.SetActive(true);
        }
    }

    /// <summary>
    /// The price comes from the Car_Cost_N field for SelectedCar by reflection, read once for the
    /// check and once for the charge. On success the SpecialOffer popup is shown, the car is
    /// unlocked in the save and written out, and the analytics event carries the spawned body's
    /// name when Analytics.gua exists.
    /// </summary>
    public void UnlockCar()
    {
        if (saves.Money >= (int)GetType().GetField("Car_Cost_" + SelectedCar).GetValue(this))
        {
            SpecialOffer.SetActive(true);
            if (!saves.FirstSpend)
            {
                saves.FirstSpend = true;
            }
            BuySoundSource.PlayOneShot(BuySound);
            saves.UnlockItem("Car", SelectedCar, SelectedCar);
            saves.DecreaseMoney((int)GetType().GetField("Car_Cost_" + SelectedCar).GetValue(this));
            saves.save_on_android();
            Icon_Unlock.SetActive(false);
            // Badges are redrawn before CheckCorrect, which then records this car as
            // OriginalSelectedCar now that it is owned.
            CheckIcons();
            CheckCorrect();
            GameObject temp = GameObject.Find("MoneyLabel");
            temp.GetComponent<UILabel>().text = TurnIntToString(saves.Money);
            if (Analytics.gua != null)
            {
                Analytics.gua.sendEventHit("Boughtcar", this.TempCar.GetComponent<CarUserControl>().Body.name, null, -1);
            }
            GameObject google = GameObject.Find("GoogleGamesManager");
            google.GetComponent<GoogleScript>().CheckAchievements();
        }
        else
        {
            NMM.SetActive(true);
        }

    }


    /// <summary>
    /// Charges PaintCost only when SelectedBody is 1. The achievement check runs whenever there is
    /// enough money, even if nothing was charged.
    /// </summary>
    public void UnlockPaint()
    {
        if (saves.Money >= PaintCost)
        {
            if (!saves.FirstSpend)
            {
                saves.FirstSpend = true;
            }
            BuySoundSource.PlayOneShot(BuySound);
            if (SelectedBody == 1)
            {
                // Unlocks the paint currently applied to the car, which the player chose via an
                // icon or arrow before pressing buy.
                TempCar.GetComponent<CarUserControl>().UnlockItem("Paint", TempCar.GetComponent<CarUserControl>().SelectedPaint);
                saves.DecreaseMoney(PaintCost);
                saves.save_on_android();
                Icon_Unlock.SetActive(false);
                CheckIcons();
                CheckCorrect();
                GameObject temp = GameObject.Find("MoneyLabel");
                temp.GetComponent<UILabel>().text = TurnIntToString(saves.Money);
            }
            GameObject google = GameObject.Find("GoogleGamesManager");
            google.GetComponent<GoogleScript>().CheckAchievements();
        }
        else
        {
            NMM.SetActive(true);
        }
    }

    /// <summary>
    /// Same flow as the other part unlocks: money check, FirstSpend, sound, unlock on the car
    /// component, charge, save, hide the buy button, then refresh the badges, CarCorrect and the
    /// money label, and check achievements. When money is short it opens NMM instead.
    /// </summary>
    public void UnlockGlass()
    {
        if (saves.Money >= GlassCost)
        {
            if (!saves.FirstSpend)
            {
                saves.FirstSpend = true;
            }
            BuySoundSource.PlayOneShot(BuySound);
            TempCar.GetComponent<CarUserControl>().UnlockItem("Glass", TempCar.GetComponent<CarUserControl>().SelectedGlass);
            saves.DecreaseMoney(GlassCost);
            saves.save_on_android();
            Icon_Unlock.SetActive(false);
            CheckIcons();
            CheckCorrect();
            GameObject temp = GameObject.Find("MoneyLabel");
            temp.GetComponent<UILabel>().text = TurnIntToString(saves.Money);
            GameObject google = GameObject.Find("GoogleGamesManager");
            google.GetComponent<GoogleScript>().CheckAchievements();
        }
        else
        {
            NMM.SetActive(true);
        }

    }

    /// <summary>
    /// Unlocks the neon number currently on the car; the neon list shares the GlassMenu panel, and
    /// the click handler routes here when NeonMenuActive is set.
    /// </summary>
    public void UnlockNeon()
    {
        if (saves.Money >= NeonCost)
        {
            if (!saves.FirstSpend)
            {
                saves.FirstSpend = true;
            }
            BuySoundSource.PlayOneShot(BuySound);
            TempCar.GetComponent<CarUserControl>().UnlockItem("Neon", TempCar.GetComponent<CarUserControl>().SelectedNeon);
            saves.DecreaseMoney(NeonCost);
            saves.save_on_android();
            Icon_Unlock.SetActive(false);
            CheckIcons();
            CheckCorrect();
            GameObject temp = GameObject.Find("MoneyLabel");
            temp.GetComponent<UILabel>().text = TurnIntToString(saves.Money);
            GameObject google = GameObject.Find("GoogleGamesManager");
            google.GetComponent<GoogleScript>().CheckAchievements();
        }
        else
        {
            NMM.SetActive(true);
        }

    }

    /// <summary>
    /// Unlocks the decal number on the car, whose range runs one past TotalDecalAmmount.
    /// </summary>
    public void UnlockDecal()
    {
        if (saves.Money >= DecalsCost)
        {
            if (!saves.FirstSpend)
            {
                saves.FirstSpend = true;
            }
            BuySoundSource.PlayOneShot(BuySound);
            TempCar.GetComponent<CarUserControl>().UnlockItem("Decal", TempCar.GetComponent<CarUserControl>().SelectedDecals);
            saves.DecreaseMoney(DecalsCost);
            saves.save_on_android();
            Icon_Unlock.SetActive(false);
            CheckIcons();
            CheckCorrect();
            GameObject temp = GameObject.Find("MoneyLabel");
            temp.GetComponent<UILabel>().text = TurnIntToString(saves.Money);
            GameObject google = GameObject.Find("GoogleGamesManager");
            // The achievement check is skipped when no GoogleGamesManager object is found.
            if (google != null)
            {
                google.GetComponent<GoogleScript>().CheckAchievements();
            }
        }
        else
        {
            NMM.SetActive(true);
        }


    }

    /// <summary>
    /// Unlocks the wheel set currently on the car, charging WheelCost.
    /// </summary>
    public void UnlockWheel()
    {
        if (saves.Money >= WheelCost)
        {
            if (!saves.FirstSpend)
            {
                saves.FirstSpend = true;
            }
            BuySoundSource.PlayOneShot(BuySound);
            TempCar.GetComponent<CarUserControl>().UnlockItem("Wheel", TempCar.GetComponent<CarUserControl>().SelectedWheels);
            saves.DecreaseMoney(WheelCost);
            saves.save_on_android();
            Icon_Unlock.SetActive(false);
            CheckIcons();
            CheckCorrect();
            GameObject temp = GameObject.Find("MoneyLabel");
            temp.GetComponent<UILabel>().text = TurnIntToString(saves.Money);
            GameObject google = GameObject.Find("GoogleGamesManager");
            google.GetComponent<GoogleScript>().CheckAchievements();
        }
        else
        {
            NMM.SetActive(true);
        }


    }

    /// <summary>
    /// Unlocks the wheel colour on the car, charging WheelColorCost.
    /// </summary>
    public void UnlockWheelColor()
    {
        if (saves.Money >= WheelColorCost)
        {
            if (!saves.FirstSpend)
            {
                saves.FirstSpend = true;
            }
            BuySoundSource.PlayOneShot(BuySound);
            TempCar.GetComponent<CarUserControl>().UnlockItem("WheelsColor", TempCar.GetComponent<CarUserControl>().SelectedWheelsColor);
            saves.DecreaseMoney(WheelColorCost);
            saves.save_on_android();
            Icon_Unlock.SetActive(false);
            CheckIcons();
            CheckCorrect();
            GameObject temp = GameObject.Find("MoneyLabel");
            temp.GetComponent<UILabel>().text = TurnIntToString(saves.Money);
            GameObject google = GameObject.Find("GoogleGamesManager");
            google.GetComponent<GoogleScript>().CheckAchievements();
        }
        else
        {
            NMM.SetActive(true);
        }
    }

    /// <summary>
    /// Spawns the car for SelectedCar and computes CarCorrect. The buy button is hidden first, so
    /// it reappears only if CheckCorrect finds something unowned.
    /// </summary>
    public void SetCar()
    {
        Icon_Unlock.SetActive(false);
        SearchCarParts();
        CheckCorrect();
    }

    /// <summary>
    /// Replaces the displayed car: destroys the old instance, instantiates Resources/Cars/Car_N for
    /// SelectedCar at the origin and caches the TXT children of its two plates. The prefab must
    /// exist and contain LicensePlateFront/TXT and LicensePlateBack/TXT. Unity applies Destroy at
    /// the end of the frame, so both cars exist for the rest of that frame.
    /// </summary>
    public void SearchCarParts()
    {
        if (TempCar != null)
        {
            GameObject.Destroy(TempCar);
        }
        TempCar = (GameObject)GameObject.Instantiate(Resources.Load("Cars/Car_" + SelectedCar, typeof(GameObject)));
        TempCar.transform.position = new Vector3(0, 0, 0);
        LicensePlateFront = TempCar.transform.FindChild("LicensePlateFront").transform.FindChild("TXT").gameObject;
        LicensePlateBack = TempCar.transform.FindChild("LicensePlateBack").transform.FindChild("TXT").gameObject;

       
        TempCar.SetActive(true);

        // When the plate menu is already open, the input is re-enabled or disabled to match
        // saves.CustomLicensePlate for the new car.
        if (LicensePlateMenu.activeSelf)
        {

            if (saves.CustomLicensePlate)
            {
                PlateUnlock.SetActive(false);
                LicensePlateInput.GetComponent<UIInput>().enabled = true;
            }
            else
            {
                LicensePlateInput.GetComponent<UIInput>().enabled = false;
            }


        }
    }

    /// <summary>
    /// Wraps the requested number into 1..TotalCarAmmount, then respawns and rechecks. With 20
    /// cars, 21 becomes 1 and 0 becomes 20.
    /// </summary>
    public void StartChangingCar(int num)
    {
        SelectedCar = num;
        if (SelectedCar > TotalCarAmmount)
        {
            SelectedCar = 1;
        }
        if (SelectedCar < 1)
        {
            SelectedCar = TotalCarAmmount;
        }
        saves.SelectedCar = SelectedCar;
        // Keeps the typed plate text in the save before the car is replaced.
        saves.LicensePlate = LicensePlateInput.GetComponent<UIInput>().value;
        ChangeCar();
        CheckCorrect();
        CheckIcons();
       
    }

    /// <summary>
    /// Shows the buy button priced at WheelCost when wheel num isn't owned, stores num on the car
    /// with wrap into 1..TotalWheelAmmount, reapplies the look with SetCarCustomization, then
    /// refreshes CarCorrect and the badges. The ownership lookup uses num as passed, before the
    /// wrap; the arrow arithmetic in Update already yields numbers in range.
    /// </summary>
    public void ChangeWheel(int num)
    {
        if (!(bool)(TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Wheels_" + num).GetValue(TempCar.GetComponent<CarUserControl>())))
        {
            Icon_Unlock.SetActive(true);
            Icon_Unlock.transform.Find("CostLabel").GetComponent<UILabel>().text = WheelCost.ToString();
        }
        else
        {
            Icon_Unlock.SetActive(false);
        }
        TempCar.GetComponent<CarUserControl>().SelectedWheels = num;
        if (TempCar.GetComponent<CarUserControl>().SelectedWheels > TotalWheelAmmount)
        {
            TempCar.GetComponent<CarUserControl>().SelectedWheels = 1;
        }
        if (TempCar.GetComponent<CarUserControl>().SelectedWheels < 1)
        {
            TempCar.GetComponent<CarUserControl>().SelectedWheels = TotalWheelAmmount;
        }

        TempCar.GetComponent<CarUserControl>().SetCarCustomization();
        CheckCorrect();
        CheckIcons();
    }
    /// <summary>
    /// Same flow as ChangeWheel for paint, except that num is stored on the car before the
    /// ownership lookup; the wrap uses TotalPaintAmmount.
    /// </summary>
    public void ChangePaint(int num)
    {
        int localTotalAmmount = TotalPaintAmmount;
        TempCar.GetComponent<CarUserControl>().SelectedPaint = num;
        if (!(bool)(TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Paint_" + num).GetValue(TempCar.GetComponent<CarUserControl>())))
        {
            Icon_Unlock.SetActive(true);
            Icon_Unlock.transform.Find("CostLabel").GetComponent<UILabel>().text = PaintCost.ToString();
        }
        else
        {
            Icon_Unlock.SetActive(false);
        }

        if (TempCar.GetComponent<CarUserControl>().SelectedPaint > localTotalAmmount)
        {
            TempCar.GetComponent<CarUserControl>().SelectedPaint = 1;
        }
        if (TempCar.GetComponent<CarUserControl>().SelectedPaint < 1)
        {
            TempCar.GetComponent<CarUserControl>().SelectedPaint = localTotalAmmount;
        }
        TempCar.GetComponent<CarUserControl>().SetCarCustomization();
        CheckCorrect();
        CheckIcons();
    }
    /// <summary>
    /// Same flow for wheel colour, wrapping on TotalPaintAmmount because colours share the paint
    /// palette.
    /// </summary>
    public void ChangeWheelColor(int num)
    {
        int localTotalAmmount = TotalPaintAmmount;
        if (!(bool)(TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_WheelsColor_" + num).GetValue(TempCar.GetComponent<CarUserControl>())))
        {
            Icon_Unlock.SetActive(true);
            Icon_Unlock.transform.Find("CostLabel").GetComponent<UILabel>().text = PaintCost.ToString();
        }
        else
        {
            Icon_Unlock.SetActive(false);
        }
        TempCar.GetComponent<CarUserControl>().SelectedWheelsColor = num;
        if (TempCar.GetComponent<CarUserControl>().SelectedWheelsColor > localTotalAmmount)
        {
            TempCar.GetComponent<CarUserControl>().SelectedWheelsColor = 1;
        }
        if (TempCar.GetComponent<CarUserControl>().SelectedWheelsColor < 1)
        {
            TempCar.GetComponent<CarUserControl>().SelectedWheelsColor = localTotalAmmount;
        }
        TempCar.GetComponent<CarUserControl>().SetCarCustomization();
        CheckCorrect();
        CheckIcons();
    }
    /// <summary>
    /// Same flow for glass, wrapping into 1..TotalGlassAmmount and pricing the buy button with
    /// GlassCost.
    /// </summary>
    public void ChangeGlass(int num)
    {
        int localTotalAmmount = TotalGlassAmmount;
        if (!(bool)(TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Glass_" + num).GetValue(TempCar.GetComponent<CarUserControl>())))
        {
            Icon_Unlock.SetActive(true);
            Icon_Unlock.transform.Find("CostLabel").GetComponent<UILabel>().text = GlassCost.ToString();
        }
        else
        {
            Icon_Unlock.SetActive(false);
        }

        TempCar.GetComponent<CarUserControl>().SelectedGlass = num;
        if (TempCar.GetComponent<CarUserControl>().SelectedGlass > localTotalAmmount)
        {
            TempCar.GetComponent<CarUserControl>().SelectedGlass = 1;
        }
        if (TempCar.GetComponent<CarUserControl>().SelectedGlass < 1)
        {
            TempCar.GetComponent<CarUserControl>().SelectedGlass = localTotalAmmount;
        }
        TempCar.GetComponent<CarUserControl>().SetCarCustomization();
        CheckCorrect();
        CheckIcons();
    }

    /// <summary>
    /// Same flow for neon, wrapping into 1..TotalNeonAmmount and pricing the buy button with
    /// NeonCost.
    /// </summary>
    public void ChangeNeon(int num)
    {
        int localTotalAmmount = TotalNeonAmmount;
        if (!(bool)(TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Neon_" + num).GetValue(TempCar.GetComponent<CarUserControl>())))
        {
            Icon_Unlock.SetActive(true);
            Icon_Unlock.transform.Find("CostLabel").GetComponent<UILabel>().text = NeonCost.ToString();
        }
        else
        {
            Icon_Unlock.SetActive(false);
        }

        TempCar.GetComponent<CarUserControl>().SelectedNeon = num;
        if (TempCar.GetComponent<CarUserControl>().SelectedNeon > localTotalAmmount)
        {
            TempCar.GetComponent<CarUserControl>().SelectedNeon = 1;
        }
        if (TempCar.GetComponent<CarUserControl>().SelectedNeon < 1)
        {
            TempCar.GetComponent<CarUserControl>().SelectedNeon = localTotalAmmount;
        }
        TempCar.GetComponent<CarUserControl>().SetCarCustomization();
        CheckCorrect();
        CheckIcons();
    }

    /// <summary>
    /// Decal numbers run from 1 to TotalDecalAmmount + 1. With 13, a value of 15 wraps to 1 and 0
    /// wraps to 14, matching the arrow arithmetic in Update.
    /// </summary>
    public void ChangeDecal(int num)
    {
        int localTotaAmmount = TotalDecalAmmount + 1;
        if (!(bool)(TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Decals_" + num).GetValue(TempCar.GetComponent<CarUserControl>())))
        {
            Icon_Unlock.SetActive(true);
            Icon_Unlock.transform.Find("CostLabel").GetComponent<UILabel>().text = DecalsCost.ToString();
        }
        else
        {
            Icon_Unlock.SetActive(false);
        }

        TempCar.GetComponent<CarUserControl>().SelectedDecals = num;

        Debug.Log(num);
        Debug.Log(localTotaAmmount);

        if (TempCar.GetComponent<CarUserControl>().SelectedDecals > localTotaAmmount)
        {
            TempCar.GetComponent<CarUserControl>().SelectedDecals = 1;
        }
        if (TempCar.GetComponent<CarUserControl>().SelectedDecals < 1)
        {
            TempCar.GetComponent<CarUserControl>().SelectedDecals = localTotaAmmount;
        }

        Debug.Log(TempCar.GetComponent<CarUserControl>().SelectedDecals);

        TempCar.GetComponent<CarUserControl>().SetCarCustomization();
        CheckCorrect();
        CheckIcons();
    }

    /// <summary>
    /// Respawns the car, hides the buy button and syncs the save. Callers run CheckCorrect
    /// afterwards, which may show the buy button again for the new car.
    /// </summary>
    public void ChangeCar()
    {
        SearchCarParts();      
        ResetVars();
        saves.SelectedCar = SelectedCar;
        saves.LicensePlate = LicensePlateInput.GetComponent<UIInput>().value;
    }

    /// <summary>
    /// For each slot, reads its item number from the texture name and shows or hides its Locked
    /// child from the matching Bought_ field: on the car component for parts, on the save for cars.
    /// If no panel and sub-list matches, the badges keep their previous state.
    /// </summary>
    public void CheckIcons()
    {
        int CurrentNum = 0;
        int Index = 0;
        for (int Child = 1; Child <= 6; Child++)
        {
            GameObject Icon = (GameObject)GetType().GetField("Icon_" + Child).GetValue(this);
            if (Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length > 1)
            {
                if (int.TryParse(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Substring(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length - 2), out Index))
                {
                    CurrentNum = Index;
                }
                else
                {
                    CurrentNum = int.Parse(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Substring(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length - 1));
                }
            }
            else
            {
                CurrentNum = int.Parse(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Substring(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length - 1));
            }

            if (PaintMenu.activeSelf && PaintMenuActive)
            {
                if ((bool)(TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Paint_" + CurrentNum).GetValue(TempCar.GetComponent<CarUserControl>())))
                {
                    Icon.transform.Find("Locked").gameObject.SetActive(false);
                }
                else
                {
                    Icon.transform.Find("Locked").gameObject.SetActive(true);
                }
            }
            else if (PaintMenu.activeSelf && DecalMenuActive)
            {
                if ((bool)(TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Decals_" + CurrentNum).GetValue(TempCar.GetComponent<CarUserControl>())))
                {
                    Icon.transform.Find("Locked").gameObject.SetActive(false);
                }
                else
                {
                    Icon.transform.Find("Locked").gameObject.SetActive(true);
                }
            }
            else if (CarMenu.activeSelf)
            {
                if ((bool)(saves.GetType().GetField("Bought_Car_" + CurrentNum).GetValue(saves)))
                {
                    Icon.transform.Find("Locked").gameObject.SetActive(false);
                }
                else
                {
                    Icon.transform.Find("Locked").gameObject.SetActive(true);
                }
            }
            else if (WheelMenu.activeSelf && WheelMenuActive)
            {
                if ((bool)(TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Wheels_" + CurrentNum).GetValue(TempCar.GetComponent<CarUserControl>())))
                {
                    Icon.transform.Find("Locked").gameObject.SetActive(false);
                }
                else
                {
                    Icon.transform.Find("Locked").gameObject.SetActive(true);
                }
            }

            else if (WheelMenu.activeSelf && WheelColorMenuActive)
            {
                if ((bool)(TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_WheelsColor_" + CurrentNum).GetValue(TempCar.GetComponent<CarUserControl>())))
                {
                    Icon.transform.Find("Locked").gameObject.SetActive(false);
                }
                else
                {
                    Icon.transform.Find("Locked").gameObject.SetActive(true);
                }
            }

            else if (GlassMenu.activeSelf && GlassMenuActive)
            {
                if ((bool)(TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Glass_" + CurrentNum).GetValue(TempCar.GetComponent<CarUserControl>())))
                {
                    Icon.transform.Find("Locked").gameObject.SetActive(false);
                }
                else
                {
                    Icon.transform.Find("Locked").gameObject.SetActive(true);
                }
            }

            else if (GlassMenu.activeSelf && NeonMenuActive)
            {
                if ((bool)(TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Neon_" + CurrentNum).GetValue(TempCar.GetComponent<CarUserControl>())))
                {
                    Icon.transform.Find("Locked").gameObject.SetActive(false);
                }
                else
                {
                    Icon.transform.Find("Locked").gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Reads ownership of the car and of each selected part by reflection, building field names
    /// such as Bought_Wheels_ plus the car's SelectedWheels. Each owned selection is copied to its
    /// Original value, so those always hold the last owned choice for BackToOriginal and the revert
    /// paths. CarCorrect is the AND of all flags, and the plate counts as owned here.
    /// </summary>
    public void CheckCorrect()
    {
        bool CarBought = (bool)(saves.GetType().GetField("Bought_Car_" + SelectedCar).GetValue(saves));
        bool WheelBought = (bool)(TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Wheels_" + TempCar.GetComponent<CarUserControl>().SelectedWheels).GetValue(TempCar.GetComponent<CarUserControl>()));
        bool PaintBought = (bool)(TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Paint_" + TempCar.GetComponent<CarUserControl>().SelectedPaint).GetValue(TempCar.GetComponent<CarUserControl>()));
        bool WheelColorBought = (bool)(TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_WheelsColor_" + TempCar.GetComponent<CarUserControl>().SelectedWheelsColor).GetValue(TempCar.GetComponent<CarUserControl>()));
        bool GlassBought = (bool)(TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Glass_" + TempCar.GetComponent<CarUserControl>().SelectedGlass).GetValue(TempCar.GetComponent<CarUserControl>()));
        bool DecalsBought = (bool)(TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Decals_" + TempCar.GetComponent<CarUserControl>().SelectedDecals).GetValue(TempCar.GetComponent<CarUserControl>()));
        bool NeonBought = (bool)(TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Neon_" + TempCar.GetComponent<CarUserControl>().SelectedNeon).GetValue(TempCar.GetComponent<CarUserControl>()));
        bool PlateBought = true;
        Debug.Log(CarBought + " | " + WheelBought + " | " + PaintBought + " | " + WheelColorBought + " | " + GlassBought + " | " + DecalsBought + " | " + NeonBought + " | " + PlateBought);

        if (CarBought)
        {
            // Only an owned car becomes the fallback, so reverting never lands on an unowned car.
            OriginalSelectedCar = SelectedCar;
        }
        if (WheelBought)
        {
            TempCar.GetComponent<CarUserControl>().OriginalSelectedWheels = TempCar.GetComponent<CarUserControl>().SelectedWheels;
        }
        if (PaintBought)
        {
            TempCar.GetComponent<CarUserControl>().OriginalSelectedPaint = TempCar.GetComponent<CarUserControl>().SelectedPaint;
        }
        if (WheelColorBought)
        {
            TempCar.GetComponent<CarUserControl>().OriginalSelectedWheelsColor = TempCar.GetComponent<CarUserControl>().SelectedWheelsColor;
        }
        if (GlassBought)
        {
            TempCar.GetComponent<CarUserControl>().OriginalSelectedGlass = TempCar.GetComponent<CarUserControl>().SelectedGlass;
        }
        if (DecalsBought)
        {
            TempCar.GetComponent<CarUserControl>().OriginalSelectedDecals = TempCar.GetComponent<CarUserControl>().SelectedDecals;
        }
        if (NeonBought)
        {
            TempCar.GetComponent<CarUserControl>().OriginalSelectedNeon = TempCar.GetComponent<CarUserControl>().SelectedNeon;
        }

        if (
            CarBought && WheelBought && PaintBought && WheelColorBought && GlassBought && DecalsBought && NeonBought && PlateBought)
        {
            CarCorrect = true;
        }
        else
        {
            CarCorrect = false;
        }
        // When the selection isn't fully owned, the buy button is shown. Its price is set here
        // only for an unowned car; otherwise it keeps the price that the last Change method wrote.
        if (!CarCorrect)
        {
            Icon_Unlock.SetActive(true);
            if (!CarBought)
            {
                Icon_Unlock.transform.Find("CostLabel").GetComponent<UILabel>().text = ((int)GetType().GetField("Car_Cost_" + SelectedCar).GetValue(this)).ToString();
            }
        }
        else
        {
            Icon_Unlock.SetActive(false);

        }
        // Keeps the plate input's enabled state in line with saves.CustomLicensePlate while that
        // menu is open.
        if (LicensePlateMenu.activeSelf)
        {
            if (!saves.CustomLicensePlate)
            {
                LicensePlateInput.GetComponent<UIInput>().enabled = false;
            }
            else
            {
                LicensePlateInput.GetComponent<UIInput>().enabled = true;
            }
        }
    }

    /// <summary>
    /// True when the values are strictly less than 1 apart, so 0.99 counts as equal and 1.0 does
    /// not. The same tolerance serves both degrees and camera distance.
    /// </summary>
    private bool RoughlyEqual(float a, float b)
    {
        float deltaMove = 1f;
        return Mathf.Abs(a - b) < deltaMove;
    }

    /// <summary>
    /// Coroutine that starts an additive asynchronous load of the named scene, yields until it
    /// finishes and then logs completion.
    /// </summary>
    private IEnumerator LoadingLevel(string Name)
    {
        AsyncOperation async = Application.LoadLevelAdditiveAsync(Name);
        yield return async;
        Debug.Log("Loading complete");
    }

}
