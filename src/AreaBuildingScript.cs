/*
 * Models one capturable city building as a Unity component. It stores the owner family, guard
 * count, guard level and building level in PlayerPrefs under keys built from Building_ID, works
 * out money output from type and level, and spends the shared Save_score money on guards and
 * upgrades. Start fixes the costs and caps, then SetupBuilding loads or seeds the saved state,
 * sets the map icon type and swaps placeholder indicators for icons taken from a prefab. Battle
 * resolves an attack duel by duel and hands the building to the attacker on a wipe-out, then
 * saves. For player attacks it also updates menus and counts battles toward an advertisement.
 * Income is credited through AddProducedMoney, which also adds to the AreaManager total.
 */
using UnityEngine;

public class AreaBuildingScript : MonoBehaviour {

    public Save_score saves;
    public AreaManager AM;

    /// <summary>
    /// Costs and caps below are hidden from the Inspector and assigned in Start, so any values set
    /// in the scene are overwritten when the component starts.
    /// </summary>
    [HideInInspector] public int GuardCost;
    [HideInInspector] public int GuardUpgradeCost;
    [HideInInspector] public int MaxGuards;
    [HideInInspector] public int MaxGuardsLevel;
    [HideInInspector] public int MaxBuildingLevel;
    [HideInInspector] public int UpgradeCost;

    /// <summary>
    /// Identifies this building in every PlayerPrefs key and in its GameObject name, so it must be
    /// unique among buildings sharing the same prefs.
    /// </summary>
    public int Building_ID;
    /// <summary>
    /// Family number of the owner; it picks the Icon_Family_ child and the map icon type, and
    /// PlayerAttack always attacks as family 1.
    /// </summary>
    public int OwnedByFamily;
    public float ProducingMoney;
    /// <summary>
    /// Also selects the Icon_Strenght_ child of the indicator prefab, so the prefab needs a child
    /// for every count this can hold, 0 through MaxGuards.
    /// </summary>
    public int Guards;
    /// <summary>
    /// Values 1 to 10 map to income in CheckProduction; 8 is treated as a gun shop throughout.
    /// </summary>
    public int BuildingType = 1;
    public int GuardsLevel = 1;
    public int BuildingLevel = 1;

    private GameObject FamilyIndicator;
    private GameObject BuildingIndicator;
    private GameObject StrenghtIndicator;
    private GameObject EnterIndicator;

    //Guards
    [HideInInspector] public GameObject OutsideGuard_1;
    [HideInInspector] public GameObject OutsideGuard_2;


	// Use this for initialization
	void Start () {

        //Calculate everything
        GuardCost = 100;
        GuardUpgradeCost = 250;
        MaxGuards = 5;
        MaxGuardsLevel = 4;
        MaxBuildingLevel = 3;
        UpgradeCost = 3000;

        //Set the indicators
        FamilyIndicator = transform.Find("FaceToCamera").transform.Find("FamilyIndicator").gameObject;
        BuildingIndicator = transform.Find("FaceToCamera").transform.Find("StrengthIndicator").gameObject;
        StrenghtIndicator = transform.Find("FaceToCamera").transform.Find("BuildingIndicator").gameObject;

        //Set The building
        SetupBuilding();
        // Buildings are looked up by this name in UpgradeGuardsIG and UpgradeGuardsSS, so it has
        // to be set before those lookups can succeed.
        transform.name = "Building_ID_" + this.Building_ID;
    }

    /// <summary>
    /// On first run no OwnedByFamily key exists, so the current field values are written first and
    /// LoadBuilding then reads them back; later runs skip the save and restore the stored values.
    /// </summary>
    public void SetupBuilding()
    {
        if (!PlayerPrefs.HasKey("AreaBuilding_" + Building_ID + "_OwnedByFamily"))
            SaveBuilding();

        LoadBuilding();

        CheckProduction();

        // Non-gun-shop map icons are offset by owner, so family 1 gives type 6 and family 3 gives
        // type 8; every gun shop uses type 12 whatever its owner.
        if (BuildingType != 8) //Gun Shop
            GetComponent<NJGMapItem>().type = 5 + OwnedByFamily; //6 is First family
        else
            GetComponent<NJGMapItem>().type = 12; //12 is any family is gun shop

        AddGuards();
        ReplaceIndicators();
    }

    /// <summary>
    /// Destroys every direct child whose name differs from DontDelete; all children with that name
    /// are kept. Destroy is deferred to the end of the frame, so iterating the children while
    /// destroying them still visits each one.
    /// </summary>
    void DeleteAllChildButOne(GameObject Temp, string DontDelete)
    {
        foreach (Transform child in Temp.transform)
        {
            if (child.gameObject.name != DontDelete)
            {
                Destroy(child.gameObject);
            }
        }
    }

    /// <summary>
    /// Replaces the four placeholder objects with icon meshes taken from a fresh copy of the
    /// Indicators/GI resource. Each icon is moved under this building, placed at its placeholder,
    /// and given the placeholder's name so the Find calls above locate it on the next call, after
    /// which the placeholders are destroyed.
    /// </summary>
    public void ReplaceIndicators()
    {
        FamilyIndicator = transform.Find("FaceToCamera").transform.Find("FamilyIndicator").gameObject;
        BuildingIndicator = transform.Find("FaceToCamera").transform.Find("StrengthIndicator").gameObject;
        StrenghtIndicator = transform.Find("FaceToCamera").transform.Find("BuildingIndicator").gameObject;

        EnterIndicator = transform.Find("EnterIndicator").gameObject;

        // The GI prefab must be present at Indicators/GI under a Resources folder for this load
        // and copy to succeed.
        GameObject TempHolder = (GameObject)Instantiate(Resources.Load("Indicators/GI", typeof(GameObject)));
        GameObject TempInd;

        Transform FaceToCamera = transform.Find("FaceToCamera");

        //Enter indicator setup
        TempInd = TempHolder.transform.Find("Icon_parking_point").gameObject;
        TempInd.GetComponent<MeshRenderer>().enabled = true;
        // Reparenting pulls the icon out of TempHolder, which is why it survives the
        // Destroy(TempHolder) further down.
        TempInd.transform.parent = transform;
        TempInd.transform.position = EnterIndicator.transform.position;
        TempInd.transform.localEulerAngles = new Vector3(0, 90, -180);
        TempInd.name = EnterIndicator.name;
        TempInd.transform.localScale = Vector3.one;
        TempInd.isStatic = true;


        //Building owner setup
        TempInd = TempHolder.transform.Find("Icon_Family_" + OwnedByFamily).gameObject;
        TempInd.GetComponent<MeshRenderer>().enabled = true;
        TempInd.transform.parent = FaceToCamera;
        TempInd.transform.position = FamilyIndicator.transform.position;
        TempInd.transform.localEulerAngles = new Vector3(0, 0, 0);
        TempInd.name = FamilyIndicator.name;
        TempInd.transform.localScale = Vector3.one;
        TempInd.isStatic = true;


        //Building type setup
        if (BuildingType == 8)
            TempInd = TempHolder.transform.Find("Icon_Gun").gameObject;
        else
            TempInd = TempHolder.transform.Find("Icon_Money").gameObject;

        TempInd.GetComponent<MeshRenderer>().enabled = true;
        TempInd.transform.parent = FaceToCamera;
        TempInd.transform.position = BuildingIndicator.transform.position;
        TempInd.transform.localEulerAngles = new Vector3(0, 0, 20);
        TempInd.name = BuildingIndicator.name;
        TempInd.transform.localScale = Vector3.one;
        TempInd.isStatic = true;


        //Guards setup
        TempInd = TempHolder.transform.Find("Icon_Strenght_" + this.Guards).gameObject;
        TempInd.GetComponent<MeshRenderer>().enabled = true;
        TempInd.transform.parent = FaceToCamera;
        TempInd.transform.position = StrenghtIndicator.transform.position;
        TempInd.transform.localEulerAngles = new Vector3(0, 0, -20);
        TempInd.name = StrenghtIndicator.name;
        TempInd.transform.localScale = Vector3.one;
        TempInd.isStatic = true;

        // Destroys the holder together with every icon still inside it, i.e. the ones not picked
        // for this building.
        Destroy(TempHolder);

        // The placeholders are removed last because their positions and names were needed above.
        Destroy(FamilyIndicator.gameObject);
        Destroy(BuildingIndicator.gameObject);
        Destroy(StrenghtIndicator.gameObject);
        Destroy(EnterIndicator.gameObject);
    }

    public void AddGuards()
    {
    }

    /// <summary>
    /// Sets base income at 100 per type number for types 1 to 10; any other type leaves
    /// ProducingMoney at its previous value. Levels above 1 multiply by 1 + level/2, so type 3
    /// gives 600 at level 2 and 300 * 2.5 = 750 at level 3.
    /// </summary>
    public void CheckProduction()
    {
        //Check Money productivness and set it
        if (BuildingType == 1)
            ProducingMoney = 100;
        if (BuildingType == 2)
            ProducingMoney = 200;
        if (BuildingType == 3)
            ProducingMoney = 300;
        if (BuildingType == 4)
            ProducingMoney = 400;
        if (BuildingType == 5)
            ProducingMoney = 500;
        if (BuildingType == 6)
            ProducingMoney = 600;
        if (BuildingType == 7)
            ProducingMoney = 700;
        if (BuildingType == 8)
            ProducingMoney = 800;
        if (BuildingType == 9)
            ProducingMoney = 900;
        if (BuildingType == 10)
            ProducingMoney = 1000;

        if (BuildingLevel > 1)
            ProducingMoney *= 1f + (BuildingLevel / 2f);
    }

    /// <summary>
    /// With Check true the income is only counted into AM.TotalIncome; with Check false it is also
    /// paid to the player, rounded up, and the money label is refreshed. CheckProduction runs first
    /// in both cases so the amount reflects the current level.
    /// </summary>
    public void AddProducedMoney(bool Check)
    {
        CheckProduction();

        if (!Check)
        {
            saves.AddMoney(Mathf.CeilToInt(ProducingMoney));

            // Type 3 earns one extra CasinoSpin per payout; GetInt returns 0 for a missing key, so
            // the first payout stores 1.
            if (BuildingType == 3) //If casino, add 1 more spin
                PlayerPrefs.SetInt("CasinoSpin", PlayerPrefs.GetInt("CasinoSpin") + 1);

            GameObject.Find("MoneyLabel").GetComponent<UILabel>().text = TurnIntToString(saves.Money);
        }

        Debug.Log("AM: " + AM);
        AM.TotalIncome += Mathf.CeilToInt(ProducingMoney);
    }

    /// <summary>
    /// Below the level cap this only records reward code 1 in PlayerPrefs and starts a rewarded
    /// video; the method does not raise the level itself.
    /// </summary>
    public void UpgradeBuildingSS()
    {
        if (BuildingLevel < MaxBuildingLevel)
        {
            PlayerPrefs.SetInt("SupersonicReward", 1);
            Supersonic.showRewardedVideo();
        }
    }

    /// <summary>
    /// Paid upgrade: costs UpgradeCost (3000) and is refused without a message when money is short
    /// or BuildingLevel has reached MaxBuildingLevel (3).
    /// </summary>
    public void UpgradeBuildingIG()
    {
        if (saves.Money >= UpgradeCost && BuildingLevel < MaxBuildingLevel)
        {
            saves.DecreaseMoney(UpgradeCost);
            Upgraded();
            GameObject.Find("MoneyLabel").GetComponent<UILabel>().text = TurnIntToString(saves.Money);
        }
    }

    /// <summary>
    /// Increments the level and saves it before recomputing income, then refreshes the building
    /// menu and area labels that show these values.
    /// </summary>
    public void Upgraded()
    {
        BuildingLevel++;
        SaveBuilding();
        CheckProduction();

        GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().BuildingMenu.GetComponent<BuildingMenu>().SetupMenu();
        AM.UpdateLabels();
    }

    /// <summary>
    /// A guard is bought only below MaxGuards and with at least GuardCost. A popup pointing to the
    /// shop appears only when money is short, so a full building with enough money does nothing.
    /// </summary>
    public void BuyGuard()
    {
        if (Guards < MaxGuards && saves.Money >= GuardCost)
        {
            Debug.Log("Buy Guard");
            Guards++;
            saves.DecreaseMoney(GuardCost);
            SaveBuilding();
            GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().BuildingMenu.GetComponent<BuildingMenu>().SetupMenu();
            GameObject.Find("MoneyLabel").GetComponent<UILabel>().text = TurnIntToString(saves.Money);
            ReplaceIndicators();
        }
        else if (saves.Money < GuardCost)
            GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().OpenTextPopUp("You do not have enough money!", "GoToShop");
    }

    /// <summary>
    /// Guard upgrades need the owner family to hold a type 8 building. Levels 1 and 2 upgrade for
    /// GuardUpgradeCost alone, while level 3 goes to 4 only if the building named Building_ID_ plus
    /// saves.CheckedBuilingID is at level 2 or more. With MaxGuardsLevel at 4, level 4 is the top.
    /// </summary>
    public void UpgradeGuardsIG()
    {
        if (AM.CheckForBuildingType(OwnedByFamily, 8)) //If have gun
        {
            if (GuardsLevel < 3 && GuardsLevel < MaxGuardsLevel && saves.Money >= GuardUpgradeCost) //If guard level is lower than 3 then don't care about the Gun shop level and upgrade
            {
                saves.DecreaseMoney(GuardUpgradeCost);
                UpgradeGuardsNow();
            }
            else if (GuardsLevel < MaxGuardsLevel && saves.Money >= GuardUpgradeCost) //If guard level == 3, check gunshop level and then upgrade
            {
                // GameObject.Find returns null when no object has that name, so CheckedBuilingID
                // must name a building present in the scene.
                if (GameObject.Find("Building_ID_" + saves.CheckedBuilingID).GetComponent<AreaBuildingScript>().BuildingLevel >= 2)
                {
                    saves.DecreaseMoney(GuardUpgradeCost);
                    UpgradeGuardsNow();
                }
                else
                    GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().OpenTextPopUp("You need to upgrade your gun shop! Go to the nearest gun indicator and upgrade it.", string.Empty);
            }
            else
                Debug.Log("Max level");
        }
        else //No gun
        {
            Debug.Log("No gun shop");
            GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().OpenTextPopUp("You need a gunshop to upgrade your gangsters! Go to the nearest gun indicator to capture it.", string.Empty);
        }
    }

    /// <summary>
    /// Applies the same gun-shop and level gates as UpgradeGuardsIG but without the money check.
    /// Passing them records reward code 3 and starts a rewarded video, and the level is not raised
    /// here.
    /// </summary>
    public void UpgradeGuardsSS()
    {
        if (AM.CheckForBuildingType(OwnedByFamily, 8)) //If have gun
        {
            if (GuardsLevel < 3 && GuardsLevel < MaxGuardsLevel) //If guard level is lower than 3 then don't care about the Gun shop level and upgrade
            {
                PlayerPrefs.SetInt("SupersonicReward", 3);
                Supersonic.showRewardedVideo();
            }
            else if (GuardsLevel < MaxGuardsLevel) //If guard level == 3, check gunshop level and then upgrade
            {
                if (GameObject.Find("Building_ID_" + saves.CheckedBuilingID).GetComponent<AreaBuildingScript>().BuildingLevel >= 2)
                {
                    PlayerPrefs.SetInt("SupersonicReward", 3);
                    Supersonic.showRewardedVideo();
                }
                else
                    GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().OpenTextPopUp("You need to upgrade your gun shop! Go to the nearest gun indicator and upgrade it.", string.Empty);
            }
        }
        else
            GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().OpenTextPopUp("You need a gunshop to upgrade your gangsters! Go to the nearest gun indicator to capture it.", string.Empty);
    }

    /// <summary>
    /// Raises the level with no checks or payment, so callers gate it; it then saves and refreshes
    /// the menu and the money label.
    /// </summary>
    public void UpgradeGuardsNow()
    {
        GuardsLevel++;
        SaveBuilding();
        GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().BuildingMenu.GetComponent<BuildingMenu>().SetupMenu();
        GameObject.Find("MoneyLabel").GetComponent<UILabel>().text = TurnIntToString(saves.Money);
    }

    /// <summary>
    /// Fights up to AttackingGuards duels, one per attacker, and each duel removes its loser. The
    /// defender's chance to win a duel is 90, 70, 60, 40, 20 and 10 percent as the attacker's level
    /// goes from two below GuardsLevel to three above it. At three below, the attacker always
    /// loses, and for any larger gap no branch matches and the counts stay put.
    /// </summary>
    public void Battle(int AttackingFamily, int AttackingGuards, int AttackingGuardLevel, bool PlayerAttacking = false)
    {
        int DefendersLeft = Guards;
        int AttackersLeft = AttackingGuards;

        // A building with no guards skips all duels and falls to the attacker, because
        // DefendersLeft is 0.
        if (DefendersLeft > 0)
        {
            // Each branch tests a different level difference, so at most one can match and each
            // pass is at most one duel. Example: 3 attackers against 2 equal-level defenders,
            // where the defender loses, wins, wins: defenders go to 1, then attackers to 2, then
            // to 1, and the loop ends after 3 passes with the building held.
            for (int i = 0; i < AttackingGuards; i++)
            {
                if (GuardsLevel == AttackingGuardLevel)
                {
                    // GuardBattle returning true means the defender won this duel, so the attacker
                    // count drops.
                    if (GuardBattle(60))
                    {
                        AttackersLeft -= 1;

                        if (AttackersLeft <= 0)
                            break;
                    }
                    else
                    {
                        DefendersLeft -= 1;

                        if (DefendersLeft <= 0)
                            break;
                    }
                }

                if (GuardsLevel + 1 == AttackingGuardLevel)
                {
                    if (GuardBattle(40))
                    {
                        AttackersLeft -= 1;

                        if (AttackersLeft <= 0)
                            break;
                    }
                    else
                    {
                        DefendersLeft -= 1;

                        if (DefendersLeft <= 0)
                            break;
                    }
                }

                if (GuardsLevel + 2 == AttackingGuardLevel)
                {
                    if (GuardBattle(20))
                    {
                        AttackersLeft -= 1;

                        if (AttackersLeft <= 0)
                            break;
                    }
                    else
                    {
                        DefendersLeft -= 1;

                        if (DefendersLeft <= 0)
                            break;
                    }
                }

                if (GuardsLevel + 3 == AttackingGuardLevel)
                {
                    if (GuardBattle(10))
                    {
                        AttackersLeft -= 1;

                        if (AttackersLeft <= 0)
                            break;
                    }
                    else
                    {
                        DefendersLeft -= 1;

                        if (DefendersLeft <= 0)
                            break;
                    }
                }


                if (GuardsLevel - 1 == AttackingGuardLevel)
                {
                    if (GuardBattle(70))
                    {
                        AttackersLeft -= 1;

                        if (AttackersLeft <= 0)
                            break;
                    }
                    else
                    {
                        DefendersLeft -= 1;

                        if (DefendersLeft <= 0)
                            break;
                    }
                }

                if (GuardsLevel - 2 == AttackingGuardLevel)
                {
                    if (GuardBattle(90))
                    {
                        AttackersLeft -= 1;

                        if (AttackersLeft <= 0)
                            break;
                    }
                    else
                    {
                        DefendersLeft -= 1;

                        if (DefendersLeft <= 0)
                            break;
                    }
                }

                if (GuardsLevel - 3 == AttackingGuardLevel)
                {
                    AttackersLeft -= 1;

                    if (AttackersLeft <= 0)
                        break;
                }
            }
        }

        // The building holds whenever any defender survives, even if some attackers also remain
        // after their duels ran out.
        if (DefendersLeft > 0)
        {
            Debug.Log("Building: " + Building_ID + " has won a battle against: " + AttackingGuards + " guards at level: " + AttackingGuardLevel);
            Debug.Log("Guards remaining: " + DefendersLeft);

            if (PlayerAttacking)
            {
                GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().AttackMenu.GetComponent<AttackMenu>().CloseMenu();
                // Guards still holds the pre-battle count here, so Guards - DefendersLeft is the
                // number of defenders lost; Guards is overwritten only after the menu opens.
                GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().AttackCompletedMenu.GetComponent<AttackCompletedMenu>().OpenMenu(Guards - DefendersLeft, AttackingGuards, false);

                // A failed player attack uses up the whole squad.
                saves.AttackSquadMembers = 0;
                saves.save_on_android();
            }

            Guards = DefendersLeft;
        }
        else
        {
            Debug.Log("Building: " + Building_ID + " has lost a battle against: " + AttackingGuards + " guards at level: " + AttackingGuardLevel);
            Debug.Log("Building conquered by family: " + AttackingFamily);

            if (PlayerAttacking)
            {
                GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().AttackMenu.GetComponent<AttackMenu>().CloseMenu();
                // OpenMenu receives the defenders beaten and the attackers lost; the player's
                // survivors are then stored as the new squad size.
                GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().AttackCompletedMenu.GetComponent<AttackCompletedMenu>().OpenMenu(Guards, AttackingGuards - AttackersLeft, true);

                saves.AttackSquadMembers = AttackersLeft;
                saves.save_on_android();

                // A player capture always restarts the building with one level 1 guard, whereas an
                // AI capture rolls random guards in AddAIGuards.
                Guards = 1;
                GuardsLevel = 1;
            }
            else
            {
                AddAIGuards();
            }

            // Family 1 is the family PlayerAttack fights as, so this counts buildings taken from
            // that family.
            if (OwnedByFamily == 1)
                AM.BuildingsLost++;

            OwnedByFamily = AttackingFamily;

            ReplaceIndicators();
        }

        // Saving runs for both outcomes, so both the defenders' losses and a change of owner are
        // persisted.
        SaveBuilding();

        if (BuildingType != 8) //Gun Shop
            GetComponent<NJGMapItem>().type = 5 + OwnedByFamily; //6 is First family
        else
            GetComponent<NJGMapItem>().type = 12; //12 is any family is gun shop

        AddGuards();

        if (PlayerAttacking)
        {
            GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().UpdateGangsterAmmountLabel();
            AM.UpdateLabels();
            // Counts player battles; on every third one the counter resets to 0 and an
            // advertisement is shown.
            PlayerPrefs.SetInt("BattleAdSkip", PlayerPrefs.GetInt("BattleAdSkip") + 1);
            if (PlayerPrefs.GetInt("BattleAdSkip") >= 3)
            {
                PlayerPrefs.SetInt("BattleAdSkip", 0);
                saves.ShowAdvertisement();
            }
        }
    }

    /// <summary>
    /// Integer Random.Range excludes the upper bound, so guards are 1 to 5. Guard level is 1 to 4
    /// with a 20% chance, otherwise 1 to 3 with a 40% chance (32% overall), otherwise 1 to 2 (48%
    /// overall).
    /// </summary>
    public void AddAIGuards()
    {
        Guards = Random.Range(1, 6);

        if (GuardBattle(20))
            GuardsLevel = Random.Range(1, 5);
        else if (GuardBattle(40))
            GuardsLevel = Random.Range(1, 4);
        else
            GuardsLevel = Random.Range(1, 3);

        SaveBuilding();
    }

    public void PlayerAttack()
    {
        // Attacks as family 1 with the saved squad size and level, and flags the fight as
        // player-driven.
        Battle(1, saves.AttackSquadMembers, saves.AttackSquadLevel, true);
    }

    /// <summary>
    /// Random.Range(0, 100) yields 0 to 99, so Percent 60 returns true on 60 of the 100 values; 0
    /// never returns true and 100 or more always does.
    /// </summary>
    bool GuardBattle(int Percent)
    {
        if (Random.Range(0, 100) < Percent)
            return true;
        else
            return false;
    }


    /// <summary>
    /// Writes the four changeable values under AreaBuilding_&lt;ID&gt;_ keys. BuildingType and
    /// ProducingMoney are not stored, so the type comes from the scene on each run.
    /// </summary>
    public void SaveBuilding()
    {
        PlayerPrefs.SetInt("AreaBuilding_" + Building_ID + "_OwnedByFamily", OwnedByFamily);
        PlayerPrefs.SetInt("AreaBuilding_" + Building_ID + "_Guards", Guards);
        PlayerPrefs.SetInt("AreaBuilding_" + Building_ID + "_BuildingLevel", BuildingLevel);
        PlayerPrefs.SetInt("AreaBuilding_" + Building_ID + "_GuardsLevel", GuardsLevel);
    }

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so loading before any save would zero every
    /// value; SetupBuilding seeds the keys first for that reason.
    /// </summary>
    public void LoadBuilding()
    {
        OwnedByFamily = PlayerPrefs.GetInt("AreaBuilding_" + Building_ID + "_OwnedByFamily");
        Guards = PlayerPrefs.GetInt("AreaBuilding_" + Building_ID + "_Guards");
        BuildingLevel = PlayerPrefs.GetInt("AreaBuilding_" + Building_ID + "_BuildingLevel");
        GuardsLevel = PlayerPrefs.GetInt("AreaBuilding_" + Building_ID + "_GuardsLevel");
    }

    //Turning int to letters
    private string TurnIntToString(int Number)
    {
        // Adds dots as thousands separators to strings of 4 to 9 characters. For example, 1234567
        // becomes 1.234567 after the insert at 1, then 1.234.567 after the insert at 5, which
        // counts the first dot. Shorter and longer strings are returned unchanged.
        string Holder = Number.ToString();

        if (Holder.Length == 4)
            Holder = Holder.Insert(1, ".");
        else if (Holder.Length == 5)
            Holder = Holder.Insert(2, ".");
        else if (Holder.Length == 6)
            Holder = Holder.Insert(3, ".");
        else if (Holder.Length == 7)
        {
            Holder = Holder.Insert(1, ".");
            Holder = Holder.Insert(5, ".");
        }
        else if (Holder.Length == 8)
        {
            Holder = Holder.Insert(2, ".");
            Holder = Holder.Insert(6, ".");
        }
        else if (Holder.Length == 9)
        {
            Holder = Holder.Insert(3, ".");
            Holder = Holder.Insert(7, ".");
        }

        return Holder;
    }
}
