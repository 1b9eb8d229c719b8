using UnityEngine;

public class LoopAnimation : MonoBehaviour {

    // Use this for initialization
    void Start() {
        gameObject.GetComponent<Animation>().wrapMode = WrapMode.Loop;
    }

}
