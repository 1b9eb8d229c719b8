/*
 * Holds per-level settings edited in the inspector on two serialized nested objects. In Awake, the
 * AdditionalSettings values are copied into hidden public fields for other scripts to read.
 * Because Unity runs every Awake in a scene before any Start, other scripts can read these copies
 * from their Start.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GameSettings : MonoBehaviour {
    #region Variables
    [SerializeField]
    private GModes GameModes;
    [SerializeField]
    private AdditionalSet AdditionalSettings;
    /// <summary>
    /// These initializers last only until Awake, which overwrites each field with its
    /// AdditionalSettings counterpart.
    /// </summary>
    [HideInInspector]
    public bool HealthBar;
    [HideInInspector]
    public int HealthAmmount = 100;
    [HideInInspector]
    public float DamageToScoreMultiplier = 1.0f;
    [HideInInspector]
    public bool ChangeItemWhenParked;
    [HideInInspector]
    public bool MakeSpotsVisible;
    [HideInInspector]
    public int[] TimesToPark;
    [HideInInspector]
    public int StartAtSpot;
    [HideInInspector]
    public bool StartAsCharacter;
    [HideInInspector]
    public List<StartingVehicle> StartAsVehicle = new List<StartingVehicle>();
    [HideInInspector]
    public bool ChangeFieldOfViewSwitch;
    [HideInInspector]
    public bool ChangeViewWhenGearSwitch;
    [HideInInspector]
    public bool Traffic;
    [HideInInspector]
    public bool HasLevelObjects;
    #endregion

    #region Subclasses
    [Serializable]
    public class StartingVehicle {
        /// <summary>
        /// Each entry holds three integers. The list it belongs to starts empty.
        /// </summary>
        public int[] v = new int[3];
    }

    [Serializable]
    public class GModes {
        /// <summary>
        /// The string fields in these classes are serialized and shown in the inspector as editable
        /// text. Nothing in this class reads them.
        /// </summary>
        public string _1 = "Choose 1 Game Mode";
        public bool GameMode_Parking;
        public bool GameMode_ParkMultiple;
        public bool GameMode_CollectAndParking;
        public bool GameMode_CarTransporter;
        public bool GameMode_ForkLift;
    }
    
    [Serializable]
    public class AdditionalSet {
        public string _0 = "---ChangesTheTopViewFOW---";
        public bool ChangeFieldOfViewSwitch;
        public string _1 = "---ChangeViewgearSwitch---";
        public bool ChangeViewWhenGearSwitch;
        public string _2 = "---TrafficInTheGame---";
        public bool Traffic;
        public string _3__ = "---Spawn LevelObjects Prefab---";
        public bool HasLevelObjects;
        public string _3_ = "---ParkingSpotToSpawntheCar---";
        public int StartAtSpot;
        public string _4 = "---MakeAllParkingSpotsVisible---";
        public bool MakeSpotsVisible;
        public string _4_ = "---Start as character---";
        public bool StartAsCharacter;
        public string _5 = "---Times you have to park---";
        /// <summary>
        /// Twenty-five slots is only the default for a new component. The inspector's serialized
        /// data replaces it.
        /// </summary>
        public int[] TimesToPark = new int[25];
        public string _6 = "---Vehicle you start with in this level---";
        /// <summary>
        /// The 25 here sets capacity, not count, so the list starts with no entries.
        /// </summary>
        public List<StartingVehicle> StartAsVehicle = new List<StartingVehicle>(25);
        public bool HealthBar;
        public int HealthAmmount = 100;
        public float DamageToScoreMultiplier = 1.0f;
    }
    #endregion

    #region Regular
    void Awake() {
        SetGameModePref();
        SetAllVariables();
    }
    #endregion

    #region Private
    private void SetGameModePref() {

    }

    private void SetAllVariables() {
        HealthBar = AdditionalSettings.HealthBar;
        HealthAmmount = AdditionalSettings.HealthAmmount;
        DamageToScoreMultiplier = AdditionalSettings.DamageToScoreMultiplier;
        ChangeFieldOfViewSwitch = AdditionalSettings.ChangeFieldOfViewSwitch;
        ChangeViewWhenGearSwitch = AdditionalSettings.ChangeViewWhenGearSwitch;
        Traffic = AdditionalSettings.Traffic;
        HasLevelObjects = AdditionalSettings.HasLevelObjects;
        StartAtSpot = AdditionalSettings.StartAtSpot;
        MakeSpotsVisible = AdditionalSettings.MakeSpotsVisible;
        StartAsCharacter = AdditionalSettings.StartAsCharacter;
        // These two assignments copy references, so the public fields and AdditionalSettings share
        // the same array and list. A change made through either one is seen by both.
        TimesToPark = AdditionalSettings.TimesToPark;
        StartAsVehicle = AdditionalSettings.StartAsVehicle;
    }
    #endregion
}
