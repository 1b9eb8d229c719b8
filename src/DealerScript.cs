/*
 * Runs the dealer screen, which shows the cars stored in the trailer one at a time, gives each a
 * randomized offer and sells it. CheckForCars rebuilds the list of occupied trailer slots from
 * PlayerPrefs. LoadCarFromTrailer spawns a stripped display copy of the chosen slot's car and
 * computes its offer, and SellCar pays that offer, clears the slot and then shows the next car or
 * closes the screen. The component starts disabled; while it is enabled, Update turns clicks on
 * the NGUI buttons into these calls. CloseDealer restores the driving HUD, camera and music and
 * disables the component again. ShowingCarNumber is a 1-based index into SlotNumberList and must
 * stay within its count.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DealerScript : MonoBehaviour
{
    public Save_score saves;
    public GameObject DealerScreen1;
    public GameObject DealerScreen2;
    [HideInInspector]public MainCarScript MCS;
    [HideInInspector]public GarageScript GS;
    /// <summary>
    /// The display car spawned by LoadCarFromTrailer. Only one exists at a time, because every new
    /// load and CloseDealer destroy the previous one.
    /// </summary>
    private GameObject TempSpawnedCar;
    public GameObject MoneyLabel;
    public Vector3 Dealer1CarSpawnPosition = Vector3.zero;
    public Vector3 Dealer2CarSpawnPosition = Vector3.zero;
    public Vector3 Dealer1CarSpawnRotation = Vector3.zero;

    /// <summary>
    /// 1-based position in SlotNumberList of the car on display. It is reset to 1 on every close
    /// and every sale.
    /// </summary>
    [HideInInspector]
    public int ShowingCarNumber = 1;

    /// <summary>
    /// Slot numbers (1 to 10) of the trailer cars in ascending order, as found by the last
    /// CheckForCars call.
    /// </summary>
    [HideInInspector]
    public System.Collections.Generic.List<int> SlotNumberList = new System.Collections.Generic.List<int>();

    /// <summary>
    /// Offer computed when the current car was loaded. SellCar pays this value, so a car must be
    /// loaded before it can be sold.
    /// </summary>
    private int TotalSellPrice;

    private void Awake()
    {
        ShowingCarNumber = 1;

        // Creates the two named anchor objects under City that LoadDealerScreen finds by name to
        // aim the camera. For that lookup to work, CurrentDealer must be 1 or 2 when the screen
        // opens.
        GameObject CarSpawnPos1 = new GameObject();
        CarSpawnPos1.name = "Dealer1CarSpawnPositionGameObject";
        CarSpawnPos1.transform.parent = GameObject.Find("City").transform;
        CarSpawnPos1.transform.position = new Vector3(-423.22f, -6.7f, +1143.59f);

        GameObject CarSpawnPos2 = new GameObject();
        CarSpawnPos2.name = "Dealer2CarSpawnPositionGameObject";
        CarSpawnPos2.transform.parent = GameObject.Find("City").transform;
        CarSpawnPos2.transform.position = new Vector3(560f, -6.7f, +336.23f);
    }

    void Start ()
    {
        GS = GetComponent<GarageScript>();
        MCS = GameObject.Find("Car").GetComponent<MainCarScript>();
        DealerScreen1.SetActive(false);
        DealerScreen2.SetActive(false);
        // Starts disabled, so Update does not poll clicks until the component is enabled again.
        // CloseDealer disables it again on exit.
        enabled = false;
    }

    /// <summary>
    /// Formats a number with dots as thousands separators, chosen by digit count. For example,
    /// 1234567 has 7 digits, so a dot goes after the first digit (1.234567) and then after the
    /// fifth character, giving 1.234.567. Strings shorter than 4 or longer than 9 characters come
    /// back unchanged, and a minus sign counts as a character.
    /// </summary>
    private string TurnIntToString(int Number)
    {
        string Output = Number.ToString();

        if(Output.Length == 4)
        {
            Output = Output.Insert(1, ".");
        } else if (Output.Length == 5)
        {
            Output = Output.Insert(2, ".");
        }
        else if (Output.Length == 6)
        {
            Output = Output.Insert(3, ".");
        }
        else if (Output.Length == 7)
        {
            Output = Output.Insert(1, ".");
            Output = Output.Insert(5, ".");
        }
        else if (Output.Length == 8)
        {
            Output = Output.Insert(2, ".");
            Output = Output.Insert(6, ".");
        }
        else if (Output.Length == 9)
        {
            Output = Output.Insert(3, ".");
            Output = Output.Insert(7, ".");
        }

        return Output;
    }

    /// <summary>
    /// Which dealer is open (1 or 2). It picks the display car position in LoadCarFromTrailer and
    /// the camera anchor name in LoadDealerScreen.
    /// </summary>
    public int CurrentDealer = 0;

    /// <summary>
    /// Leaves the dealer. It removes the display car, brings back the five HUD parts and points the
    /// camera rig back at Truck_1 at distance 25 with the back view. It then unpauses the game and
    /// disables this component.
    /// </summary>
    public void CloseDealer()
    {
        Debug.Log("CLOSE DEALER");
        MCS.DealerMenuHouseAds.SetActive(false);

        GameObject.Find("MenuSong").GetComponent<MenuSongScript>().SwitchToGameMusic();
        if (TempSpawnedCar != null)
        {
            Destroy(TempSpawnedCar);
        }

        GS.HUD_1.SetActive(true);
        GS.HUD_2.SetActive(true);
        GS.HUD_3.SetActive(true);
        GS.HUD_4.SetActive(true);
        GS.HUD_5.SetActive(true);

        ShowingCarNumber = 1;

        GameObject.Find("Car Camera Rig1").GetComponent<ProtectCameraFromWallClip>().originalDist = 25f;
        GameObject.Find("Car").GetComponent<MainCarScript>().OnFoot = false;
        GameObject.Find("Car Camera Rig1").GetComponent<AutoCam>().SetTarget(GameObject.Find("Truck_1").transform);
        GameObject UIRoot = GameObject.Find("UI Root");
        UIRoot.GetComponent<HUD_CameraScript>().GotoBack = true;
        UIRoot.GetComponent<HUD_CameraScript>().GotoFront = false;
        UIRoot.GetComponent<HUD_CameraScript>().GotoLeft = false;
        UIRoot.GetComponent<HUD_CameraScript>().GotoRight = false;
        UIRoot.GetComponent<HUD_CameraScript>().GotoTop = false;
        UIRoot.GetComponent<HUD_CameraScript>().GotoGarage = false;
        UIRoot.GetComponent<HUD_CameraScript>().GotoTrailerView = false;
        saves.Pause = false;
        MCS.OnFoot = false;

        DealerScreen1.SetActive(false);
        DealerScreen2.SetActive(false);
        enabled = false;
    }

    /// <summary>
    /// Rebuilds SlotNumberList and GS.CarsInTrailer from scratch by scanning garage slots 1 to 10.
    /// A slot counts only if its LoadedInTruck key exists and both its ID and its LoadedInTruck
    /// value are above zero. Returns whether any slot counted.
    /// </summary>
    public bool CheckForCars()
    {
        SlotNumberList.Clear();
        bool CarFound = false;

        GS.CarsInTrailer = 0;

        for (int i = 1; i <= 10; i++)
        {
            if (PlayerPrefs.HasKey("GarageCar_" + i + "_LoadedInTruck") && PlayerPrefs.GetInt("GarageCar_" + i + "_ID") > 0 && PlayerPrefs.GetInt("GarageCar_" + i + "_LoadedInTruck") > 0)
            {
                CarFound = true;
                GS.CarsInTrailer++;
                SlotNumberList.Add(i);
                Debug.Log("in: " + i);
            }
        }

        return CarFound;
    }

    /// <summary>
    /// Replaces the display car with a fresh copy of the prefab for the slot's saved car ID. The
    /// copy goes to dealer 1's spot when DealerNum is 1 and to dealer 2's spot otherwise, is turned
    /// into a static showpiece and gets its offer computed.
    /// </summary>
    public void LoadCarFromTrailer(int Slot, int DealerNum)
    {
        if(TempSpawnedCar != null)
        {
            Destroy(TempSpawnedCar);
        }

        TempSpawnedCar = (GameObject)Instantiate(Resources.Load("Cars/Car_" + PlayerPrefs.GetInt("GarageCar_" + Slot + "_ID"), typeof(GameObject)));
        if (DealerNum == 1)
        {
            TempSpawnedCar.transform.position = new Vector3(-422.42f, -6.7f, 1151f);
        }
        else
        {
            TempSpawnedCar.transform.position = new Vector3(560f, -6.7f, 344f);
        }
        TempSpawnedCar.transform.eulerAngles = new Vector3(0f, 130f, 0f);
        // Strips the wheel scripts, wheel colliders, Arrow child, audio, parking spot and (further
        // down) the Rigidbody, and disables the control scripts. Without these the copy cannot
        // drive, fall or make sound while on show.
        Destroy(TempSpawnedCar.transform.Find("Wheel Hub Back Left").GetComponent<Wheel>());
        Destroy(TempSpawnedCar.transform.Find("Wheel Hub Back Right").GetComponent<Wheel>());
        Destroy(TempSpawnedCar.transform.Find("Wheel Hub Front Left").GetComponent<Wheel>());
        Destroy(TempSpawnedCar.transform.Find("Wheel Hub Front Right").GetComponent<Wheel>());

        Destroy(TempSpawnedCar.transform.Find("Wheel Hub Back Left").GetComponent<WheelCollider>());
        Destroy(TempSpawnedCar.transform.Find("Wheel Hub Back Right").GetComponent<WheelCollider>());
        Destroy(TempSpawnedCar.transform.Find("Wheel Hub Front Left").GetComponent<WheelCollider>());
        Destroy(TempSpawnedCar.transform.Find("Wheel Hub Front Right").GetComponent<WheelCollider>());

        Destroy(TempSpawnedCar.transform.Find("Arrow").gameObject);
        Destroy(TempSpawnedCar.GetComponent<CarAudio>());
        Destroy(TempSpawnedCar.GetComponent<ParkingSpot>());

        // Copies the slot's saved paint, decals, wheels, glass and neon choices onto the copy
        // before SetCarCustomization applies them.
        TempSpawnedCar.GetComponent<CarUserControl>().SelectedPaint = PlayerPrefs.GetInt("GarageCar_" + Slot + "_SelectedPaint");
        TempSpawnedCar.GetComponent<CarUserControl>().SelectedDecals = PlayerPrefs.GetInt("GarageCar_" + Slot + "_SelectedDecals");
        TempSpawnedCar.GetComponent<CarUserControl>().SelectedWheels = PlayerPrefs.GetInt("GarageCar_" + Slot + "_SelectedWheels");
        TempSpawnedCar.GetComponent<CarUserControl>().SelectedWheelsColor = PlayerPrefs.GetInt("GarageCar_" + Slot + "_SelectedWheelsColor");
        TempSpawnedCar.GetComponent<CarUserControl>().SelectedGlass = PlayerPrefs.GetInt("GarageCar_" + Slot + "_SelectedGlass");
        TempSpawnedCar.GetComponent<CarUserControl>().SelectedNeon = PlayerPrefs.GetInt("GarageCar_" + Slot + "_SelectedNeon");
        TempSpawnedCar.GetComponent<CarUserControl>().FindDecals(PlayerPrefs.GetInt("GarageCar_" + Slot + "_ID"));
        TempSpawnedCar.GetComponent<CarUserControl>().SetCarCustomization();
        TempSpawnedCar.GetComponent<CarUserControl>().enabled = false;
        TempSpawnedCar.GetComponent<CarController>().enabled = false;
        Destroy(TempSpawnedCar.GetComponent<Rigidbody>());
        // The offer is one random term plus six price-based terms, all using integer division.
        // With CarPrice 10000, half is 5000, so the first term is 5000 minus a random value in
        // [4000, 6000), giving -999 to 1000. Each following term adds 10000/30 = 333 (once
        // 10000/25 = 400) plus noise: -199 to 200 for the first two, -399 to 400 for the last
        // four. The offer therefore centres near 2065.
        TotalSellPrice = 0;
        TotalSellPrice += ((TempSpawnedCar.GetComponent<CarUserControl>().CarPrice / 2) - UnityEngine.Random.Range((TempSpawnedCar.GetComponent<CarUserControl>().CarPrice / 2) - ((TempSpawnedCar.GetComponent<CarUserControl>().CarPrice / 2) / 5), (TempSpawnedCar.GetComponent<CarUserControl>().CarPrice / 2) + ((TempSpawnedCar.GetComponent<CarUserControl>().CarPrice / 2) / 5)));
        TotalSellPrice += (TempSpawnedCar.GetComponent<CarUserControl>().CarPrice / 30) + (500 - UnityEngine.Random.Range(300, 700));
        Debug.Log(TotalSellPrice);
        TotalSellPrice += (TempSpawnedCar.GetComponent<CarUserControl>().CarPrice / 30) + (500 - UnityEngine.Random.Range(300, 700));
        Debug.Log(TotalSellPrice);
        TotalSellPrice += (TempSpawnedCar.GetComponent<CarUserControl>().CarPrice / 30) + (1000 - UnityEngine.Random.Range(600, 1400));
        Debug.Log(TotalSellPrice);
        TotalSellPrice += (TempSpawnedCar.GetComponent<CarUserControl>().CarPrice / 30) + (1000 - UnityEngine.Random.Range(600, 1400));
        Debug.Log(TotalSellPrice);
        TotalSellPrice += (TempSpawnedCar.GetComponent<CarUserControl>().CarPrice / 25) + (1000 - UnityEngine.Random.Range(600, 1400));
        Debug.Log(TotalSellPrice);
        TotalSellPrice += (TempSpawnedCar.GetComponent<CarUserControl>().CarPrice / 30) + (1000 - UnityEngine.Random.Range(600, 1400));
        Debug.Log(TotalSellPrice);
        Debug.Log("TOTAL PRICE: " + TotalSellPrice);
        // The label is looked up by name each time, so an object named DealerOfferText must exist
        // in the scene.
        GameObject.Find("DealerOfferText").GetComponent<UILabel>().text = "Offer: " + TurnIntToString(TotalSellPrice);
    }

    /// <summary>
    /// Pays the offer computed by the last LoadCarFromTrailer and marks the slot empty in
    /// PlayerPrefs. It then re-scans the trailer and shows the first remaining car, or closes the
    /// dealer when none are left. An advertisement is shown first unless DisableAds is 1.
    /// </summary>
    public void SellCar(int Slot)
    {
        if (PlayerPrefs.GetInt("DisableAds") != 1)
        {
            Debug.Log("SellCar Ad");
            saves.ShowAdvertisement();
        }
        saves.AddMoney(TotalSellPrice);
        MoneyLabel.GetComponent<UILabel>().text = TurnIntToString(saves.Money);
        Debug.Log("Slot: " + Slot + " | " + SlotNumberList);
        PlayerPrefs.SetInt("GarageCar_" + Slot + "_ID", 0);
        PlayerPrefs.SetInt("GarageCar_" + Slot + "_LoadedInTruck", 0);
        // Resetting to 1 before the re-scan keeps the index valid, because the list shrinks by one
        // after the sale.
        ShowingCarNumber = 1;
        GameObject UIRoot = GameObject.Find("UI Root");
        UIRoot.GetComponent<ShopScript>().AudioSource.PlayOneShot(UIRoot.GetComponent<ShopScript>().BuySound);
        GS.ResetGarageCarPrefs();
        CheckForCars();

        if (GS.CarsInTrailer > 0)
        {
            LoadCarFromTrailer(SlotNumberList[ShowingCarNumber - 1], CurrentDealer);
        }
        else
        {
            CloseDealer();
        }
    }

    /// <summary>
    /// Opens the dealer view: aims the camera rig at the current dealer's anchor created in Awake,
    /// switches the HUD camera to the garage view, hides the HUD and plays menu music. It neither
    /// loads a car nor enables this component.
    /// </summary>
    public void LoadDealerScreen()
    {
        GameObject.Find("Car Camera Rig1").GetComponent<AutoCam>().enabled = true;

        GameObject.Find("Car Camera Rig1").GetComponent<AutoCam>().SetTarget(GameObject.Find("Dealer" + CurrentDealer + "CarSpawnPositionGameObject").transform);

        GetComponent<HUD_CameraScript>().GotoGarage = true;
        GS.HUD_1.SetActive(false);
        GS.HUD_2.SetActive(false);
        GS.HUD_3.SetActive(false);
        GS.HUD_4.SetActive(false);
        GS.HUD_5.SetActive(false);

        GameObject.Find("MenuSong").GetComponent<MenuSongScript>().SwitchToMenuMusic();
    }

    /// <summary>
    /// On each frame while enabled, a left click becomes a ray from the UI camera through the mouse
    /// position. The name of the first collider hit decides the action.
    /// </summary>
    void Update()
    {
        RaycastHit hit;
        Camera NGUICamera = GameObject.Find("UICamera").camera;
        Ray ray = NGUICamera.ScreenPointToRay(Input.mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform.name == "ArrowLeft_Btn")
                {
                    // The arrows act only when there are two or more cars. The count checked here
                    // comes from the previous scan; CheckForCars refreshes it before the index
                    // moves.
                    if (GS.CarsInTrailer > 1)
                    {
                        CheckForCars();
                        ShowingCarNumber--;

                        // Wraps from the first car to the last; with 3 cars, position 1 goes to 3.
                        if (ShowingCarNumber <= 0)
                        {
                            ShowingCarNumber = GS.CarsInTrailer;
                        }
                        LoadCarFromTrailer(SlotNumberList[ShowingCarNumber - 1], CurrentDealer);
                    }
                }

                if (hit.transform.name == "ArrowRight_Btn")
                {
                    if (GS.CarsInTrailer > 1)
                    {
                        CheckForCars();
                        ShowingCarNumber++;

                        // Wraps from the last car back to the first; with 3 cars, position 3 goes
                        // to 1.
                        if (ShowingCarNumber > GS.CarsInTrailer)
                        {
                            ShowingCarNumber = 1;
                        }
                        LoadCarFromTrailer(SlotNumberList[ShowingCarNumber - 1], CurrentDealer);
                    }
                }

                if (hit.transform.name == "Exit_Btn")
                {
                    CloseDealer();
                }

                if (hit.transform.name == "SellCar_Btn")
                {
                    // Passes the slot number, not the list position, to SellCar.
                    SellCar(SlotNumberList[ShowingCarNumber - 1]);
                }
            }
        }
    }
}
