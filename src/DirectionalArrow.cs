/*
 * Keeps the arrow hidden. Its renderer and this component are switched off in Awake in the
 * CustomizeMenu scene and in Start in every scene, and Choose and Update do nothing.
 */
using UnityEngine;

public class DirectionalArrow : MonoBehaviour
{
    public Transform Target;
    private int frameskip;
    private MainCarScript MCS;
    private bool CanUpdate;

    private void Awake()
    {
        if (Application.loadedLevelName == "CustomizeMenu")
        {
            renderer.enabled = false;
            enabled = false;
        }
    }
    // Use this for initialization
    private void Start()
    {
        renderer.enabled = false;
        enabled = false;
    }

    public void Choose()
    {
    }

    void Update()
    {
    }
}
