/*
 * Holds game-wide configuration flags in one object that lasts across scene loads. When it wakes,
 * it starts the AppLovin ad SDK and Supersonic rewarded video. Each flag has a matching text field
 * that describes it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Xml.Serialization;



public class MenuSettings : MonoBehaviour
{
    public bool HasGarage;
    public bool StartLevelFirst;
    public bool ContinueAfterFristLevel;
    public bool UseTextTutorial;
    public bool RandomLevels;
    public bool ChooseLevelInGame;
    public bool UseGoogleServices;

    [System.Serializable]
    public class StartingVehicle
    {
        public int[] v = new int[3];
    }
    [SerializeField]
    GModes GameModes;


    [System.Serializable]
    public class GModes
    {
        public bool Nothing;
        public string _0 = "Text";
    }
    /// <summary>
    /// These text fields follow the flags above in order, each describing one flag in the
    /// Inspector.
    /// </summary>
    public string _0 = "If the game has a garage to choose cars etc";
    public string _1 = "Play a level before going to other scene.";
    public string _2 = "if StartLevelFirst continue to play after level 1";
    public string _2_1 = "otherwise it goes to garage or levelselect.";
    public string _3 = "Use 2d NGUI text Tutorial [text on screen]";
    public string _4 = "No Level Selection And Random levels";
    public string _4_ = "Choose Level In Game";
    public string _5 = "Use Google Services";


    void Awake()
    {
        // Only the object that the name lookup returns is kept, and any other copy is destroyed.
        if (GameObject.Find("MENU_SETTINGS") != gameObject)
        {
            Destroy(gameObject);
        }

        // Keeping this object across scene loads keeps the flags and the started SDKs available to
        // every scene.
        DontDestroyOnLoad(gameObject);

        SetAllVariables();

        AppLovin.InitializeSdk();

        Supersonic.init();
        // Rewarded video is started only after the general Supersonic init call, with the device's
        // unique identifier as the user.
        Supersonic.initRewardedVideo("YOUR_SUPERSONIC_APP_KEY", SystemInfo.deviceUniqueIdentifier);


    }


    void SetAllVariables()
    {


    }
}
