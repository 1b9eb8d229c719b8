/*
 * Records the car's recent position, rotation and score so a crash can be rewound, then scrubs
 * back through that history with an NGUI slider. Three parallel lists grow or shift together.
 * Start seeds them through AddWP, and Update appends a sample every IntervalSteps seconds while
 * the car moves. Flags on MainCarScript drive the state changes: FlashBackCrash freezes the newest
 * entry, ActivateFlashBack switches to playback, and FlashBackDrive wipes the history once driving
 * resumes. Save_score supplies the pause flag and the current score, which playback writes back.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlashBackScript : MonoBehaviour {
    public List<Vector3> FlashBackPositionList = new List<Vector3>();
    public List<int> FlashBackScoreList = new List<int>();
    public List<Vector3> FlashBackRotationList = new List<Vector3>();
    public Save_score saves;
    public bool ActivateFlashBack;
    private int Ammount;
    /// <summary>
    /// Recording also needs this true. When it is false, only playback runs, on one frame in four:
    /// FrameSkip goes 0, 1, 2, 3 and then wraps to 0.
    /// </summary>
    public bool UpdateWithoutSkip = true;
    /// <summary>
    /// When false, the lists keep a fixed length by dropping the oldest entry for each one added.
    /// When true, they grow without bound.
    /// </summary>
    public bool NoArrayLimit;
    public int ArrayLength = 30;
    public int FlashBackAmmount;
    public int FlashBackScoreAmmount;
    /// <summary>
    /// Seconds between samples. At 60 fps the default of 0.25 s gives roughly one sample every 15
    /// frames.
    /// </summary>
    public float IntervalSteps = 0.25f;
    private float tim;
    private int ResetFlashBackDrive;
    private bool ResetBoolFlashBackDrive;
    private bool FlashBackStarting;
    private MainCarScript MCS;
    /// <summary>
    /// Set once the crash pose is stored. While it is set, no recording happens, until
    /// FlashBackDrive rebuilds the lists.
    /// </summary>
    private bool PositionSet;
    private GameObject NGUISlider;
    private int FrameSkip;
    public bool DeletePoints;

    #region Regular
    void Awake() {
        if (Application.loadedLevelName == "CustomizeMenu" || Application.loadedLevelName == "LoadingScene" || Application.loadedLevelName == "LoadingSceneUp" || Application.loadedLevelName == "menu") {
            enabled = false;
            gameObject.SetActive(false);
        }
    }

    void Start() {
        MCS = GameObject.Find("Car").GetComponent<MainCarScript>();
        AddWP();
        tim = 0.0f; Ammount++;
    }

    /// <summary>
    /// Update indexes Count - 1, so the lists must not be empty. In limited mode they are filled
    /// with ArrayLength copies of the current state, which lets each sample shift the lists instead
    /// of growing them.
    /// </summary>
    void AddWP() {
        if(!NoArrayLimit) {
            for (int i = ArrayLength; i-- > 0;) {
                FlashBackPositionList.Add(transform.position);
                FlashBackRotationList.Add(transform.localEulerAngles);
                FlashBackScoreList.Add(saves.current_score);
            }
        }
        else {
            FlashBackPositionList.Add(transform.position);
            FlashBackRotationList.Add(transform.localEulerAngles);
            FlashBackScoreList.Add(1000);
        }
    }

    /// <summary>
    /// Update calls AddWP right after this, so limited mode ends with ArrayLength + 1 entries, for
    /// example 31 with the default 30.
    /// </summary>
    void RemoveWP() {
        FlashBackPositionList.Clear();
        FlashBackRotationList.Clear();
        FlashBackScoreList.Clear();
        FlashBackPositionList.Add(transform.position);
        FlashBackRotationList.Add(transform.localEulerAngles);
        FlashBackScoreList.Add(saves.current_score);
    }

    void Update() {
        if (gameObject.rigidbody == null) return;
        // On a crash, the newest slot is overwritten once with the crash pose and score.
        if(MCS.FlashBackCrash && !PositionSet) {
            FlashBackPositionList[FlashBackPositionList.Count-1] = this.transform.position;
            FlashBackRotationList[FlashBackRotationList.Count-1] = this.transform.localEulerAngles;
            FlashBackScoreList[FlashBackScoreList.Count-1] = saves.current_score;
            PositionSet = true;
        }
        // After the car drives on from a flashback, the old trail is discarded so it cannot be
        // replayed.
        if(MCS.FlashBackDrive && PositionSet) {
            RemoveWP();
            AddWP();
            PositionSet = false;
        }
        //When activateFlashBack move this boy
        if (MCS.ActivateFlashBack) {
            ActivateFlashBack = true;
            PlayerPrefs.SetInt("ActivateFlashBack",1);
            Camera.main.GetComponent<GrayscaleEffect>().enabled = true;
        }
        else {
            ActivateFlashBack = false;
            PlayerPrefs.SetInt("ActivateFlashBack",0);
            Camera.main.GetComponent<GrayscaleEffect>().enabled = false;
        }

        // FBD is consumed as a one-shot signal that starts the countdown below.
        if (MCS.FBD) {
            MCS.FBD = false;
            ResetBoolFlashBackDrive = true;
        }

        if (MCS.FlashBackDrive && ResetBoolFlashBackDrive) {
            ResetFlashBackDrive++;
            // The counter passes 15 on the 16th qualifying frame, and only then is FlashBackDrive
            // cleared. That gives the reset block above a chance to run first.
            if(ResetFlashBackDrive > 15) {
                ResetFlashBackDrive = 0;
                ResetBoolFlashBackDrive = false;
                MCS.FlashBackDrive = false;
            }
        }

        if (saves.Pause) {
            // The unpaused branch sets the constraints to None on every frame. Any constraints set
            // on this body by other code are therefore lost.
            gameObject.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        }
        else {
            gameObject.rigidbody.constraints = RigidbodyConstraints.None;
        }
        if(FrameSkip == 0) {
            if(!saves.Pause && !ActivateFlashBack && !PositionSet && UpdateWithoutSkip) {
                tim += Time.deltaTime;
                if (tim >= IntervalSteps) {
                    tim = 0.0f;
                    // A sample is taken only if the car moved at least 0.1 on x or z. Height
                    // changes alone are ignored.
                    if (!RoughlyEqual(transform.position.x, FlashBackPositionList[FlashBackPositionList.Count - 1].x) || !RoughlyEqual(transform.position.z, FlashBackPositionList[FlashBackPositionList.Count - 1].z)) {
                        if (!NoArrayLimit) {
                            // In limited mode the last slot is refreshed, the oldest entry is
                            // dropped, and the same pose is appended again. The final two entries
                            // therefore match until the next sample.
                            FlashBackPositionList[FlashBackPositionList.Count - 1] = transform.position;
                            FlashBackRotationList[FlashBackRotationList.Count - 1] = transform.localEulerAngles;
                            FlashBackPositionList.RemoveAt(0);
                            FlashBackRotationList.RemoveAt(0);
                        }
                        FlashBackPositionList.Add(transform.position);
                        FlashBackRotationList.Add(transform.localEulerAngles);
                        FlashBackScoreList[FlashBackScoreList.Count - 1] = saves.current_score;
                        if (!NoArrayLimit)
                            FlashBackScoreList.RemoveAt(0);
                        FlashBackScoreList.Add(saves.current_score);
                    }
                    }
            }
            if (ActivateFlashBack) {
                // On the first playback frame the slider is put at the newest end and both indexes
                // point at the last entry.
                if (FlashBackStarting) {
                    NGUISlider = GameObject.Find("NGUISlider");
                    NGUISlider.GetComponent<UISlider>().value = 1.0f;
                    FlashBackStarting = false;
                    FlashBackScoreAmmount = FlashBackScoreList.Count - 1;
                    FlashBackAmmount = FlashBackPositionList.Count - 1;
                }

                // The index Count - 1 fails this check, so the newest entry is never applied and
                // index -1 is skipped. With Count 30, slider value 1 gives 28, and 0.5 gives
                // ceil(14.5) - 1 = 14.
                if (FlashBackAmmount >= 0 && FlashBackAmmount < FlashBackPositionList.Count - 1) {
                    this.transform.position = FlashBackPositionList[FlashBackAmmount];
                    this.transform.localEulerAngles = FlashBackRotationList[FlashBackAmmount];
                }

                if(FlashBackScoreAmmount >= 0 && FlashBackScoreAmmount < FlashBackScoreList.Count - 1) {
                    GameObject ScoreCounter = GameObject.Find("ScoreCounterScript");
                    saves.current_score = FlashBackScoreList[FlashBackScoreAmmount];
                    ScoreCounter.GetComponent<score_counter>().RunningScore = FlashBackScoreList[FlashBackScoreAmmount];
                    ScoreCounter.GetComponent<score_counter>().current_score = FlashBackScoreList[FlashBackScoreAmmount];
                }
                
                NGUISlider = GameObject.Find("NGUISlider");

                if(NGUISlider != null) {
                    // The index computed here is applied on the next processed frame, because the
                    // restore above uses the previous value.
                    FlashBackAmmount = Mathf.CeilToInt(NGUISlider.GetComponent<UISlider>().value * (FlashBackPositionList.Count - 1)) - 1;
                    FlashBackScoreAmmount = Mathf.CeilToInt(NGUISlider.GetComponent<UISlider>().value * (FlashBackScoreList.Count - 1)) - 1;
                }
            }
            else {
                FlashBackStarting = true;
            }
            // After a processed frame, this sends the next three frames through the skip branch.
            if (!UpdateWithoutSkip)
                FrameSkip++;
        }
        else {
            FrameSkip++;
            if (FrameSkip > 3)
                FrameSkip = 0;
        }
    }

    private bool RoughlyEqual(float a, float b) {
        float tolerance = 0.1f;
        // The comparison is strict, so a difference of exactly 0.1 counts as not equal.
        return Mathf.Abs(a - b) < tolerance;
    }
    #endregion
}
