/*
 * Builds a scrollable NGUI list with one slider entry for each building in the area manager's
 * first family, and pauses the game while the list is open. OpenMenu shows the object and fills
 * the list. CloseMenu destroys the entries, unpauses and hides the object again. Start must run
 * first to find the scene objects, and it hides the object.
 */
using UnityEngine;
using System.Collections.Generic;


public class OpenBuildingSlider : MonoBehaviour {

    public Save_score saves;
    public AreaManager AM;
    GameObject Holder;
    GameObject PanelHolder;
    public List<GameObject> SliderPieces = new List<GameObject>();

    void Start()
    {
        AM = GameObject.Find("Car").GetComponent<AreaManager>();
        Holder = GameObject.Find("UIWrap Content");
        PanelHolder = GameObject.Find("Scroll View");
        gameObject.SetActive(false);
    }

    public void SetupMenu()
    {
        // Empties the wrap content's cached children, and the sort call below refills that cache
        // from the new entries.
        Holder.GetComponent<UIWrapContent>().mChildren.Clear();

        for (int i = 0; i < AM.Family_1_Buildings.Count; i++)
        {
            GameObject Temp = (GameObject)Instantiate(Resources.Load("BuildingSlider/BuildingSlider", typeof(GameObject)));

            // Names are padded to two digits, so 7 becomes 07 and 12 stays 12, and index order
            // holds as text up to 99.
            if (i < 10)
            {
                Temp.transform.name = "0" + i;
            }
            else
            {
                Temp.transform.name = "" + i;
            }

            Temp.transform.parent = Holder.transform;
            // Each entry sits 150 units below the one before it, so index 3 lands at y = -450.
            Temp.transform.localPosition = new Vector3(0, i * -150, 0);
            Temp.transform.localScale = new Vector3(1, 1, 1);

            SliderPieces.Add(Temp);
        }

        Holder.GetComponent<UIWrapContent>().SortBasedOnScrollMovement();
        Holder.GetComponent<UIWrapContent>().WrapContent();
        // Resetting the clip offset scrolls the panel back to its origin.
        PanelHolder.GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);
    }

    public void OpenMenu()
    {
        saves.Pause = true;

        // PopOpen stays 1 while the list is open and becomes 0 on close.
        PlayerPrefs.SetInt("PopOpen", 1);
        gameObject.SetActive(true);
        SetupMenu();
    }

    public void CloseMenu()
    {
      

        // Positions are reset while the wrap content still holds the entries.
        Holder.GetComponent<UIWrapContent>().ResetChildPositions();

        for (int i = 0; i < SliderPieces.Count; i++) {
            // Destroyed Unity objects compare equal to null, so entries that are already gone are
            // skipped.
            if (SliderPieces[i] != null)
            {
                Destroy(SliderPieces[i]);
            }        
        }
        // Clearing the list stops the next SetupMenu from keeping dead references.
        SliderPieces.Clear();

        saves.Pause = false;
        PlayerPrefs.SetInt("PopOpen", 0);
        gameObject.SetActive(false);
    }
}
