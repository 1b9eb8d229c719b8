// Stand-in for the NGUI interface library: widgets (sprite, label, texture), panel, input field,
// progress bar and slider, wrap content list and NGUITools. They hold the state the scripts set and
// read; nothing is drawn. The pointer events that reach them come from UICamera (Events.cs).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

/// <summary>A rectangle of width x height NGUI pixels centred on its transform.</summary>
public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int width = 100, height = 100;
	public int depth;
	public Material material;
	public Shader shader;
	[SerializeField] Texture mTexture;

	/// <summary>The texture set on the widget, else its material's.</summary>
	public Texture mainTexture
	{
		get { return mTexture != null ? mTexture : material != null ? material.mainTexture : null; }
		set { mTexture = value; }
	}
	public override float alpha { get { return color.a; } set { color.a = Mathf.Clamp01(value); } }
	public Vector3 worldCenter { get { return transform.position; } }
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UITexture : UIWidget { }

public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;
	public Vector2 clipOffset;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}

/// <summary>A text field: a click selects it while it is enabled, and the text typed while it is selected goes
/// into its value. With savedAs set, the value is read from that PlayerPrefs key when first asked for, and
/// stored there on each change.</summary>
public class UIInput : MonoBehaviour
{
	public static UIInput selection;
	public string savedAs;
	[SerializeField] string mValue = "";
	[System.NonSerialized] bool mLoaded;

	public string value
	{
		get
		{
			if (!mLoaded && !string.IsNullOrEmpty(savedAs)) mValue = PlayerPrefs.GetString(savedAs, mValue);
			mLoaded = true;
			return mValue;
		}
		set
		{
			mLoaded = true;
			mValue = value;
			if (!string.IsNullOrEmpty(savedAs)) PlayerPrefs.SetString(savedAs, value);
		}
	}

	void OnClick() { if (enabled) selection = this; }
	void Update() { if (selection == this && Input.inputString.Length > 0) value += Input.inputString; }
}

public class UIProgressBar : MonoBehaviour
{
	[SerializeField] float mValue = 1f;

	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

/// <summary>A progress bar the player sets by pressing or dragging along the widget on its object.</summary>
public class UISlider : UIProgressBar
{
	void OnPress(bool pressed) { if (pressed) FollowPointer(); }
	void OnDrag(Vector2 delta) { FollowPointer(); }

	/// <summary>The value under the pointer: 0 at the widget's left edge, 1 at its right edge.</summary>
	void FollowPointer()
	{
		UIWidget widget = GetComponent<UIWidget>();
		Camera cam = UICamera.currentCamera;
		if (!enabled || widget == null || cam == null) return;
		Vector2 left = cam.WorldToScreenPoint(transform.TransformPoint(new Vector3(-widget.width * 0.5f, 0, 0)));
		Vector2 right = cam.WorldToScreenPoint(transform.TransformPoint(new Vector3(widget.width * 0.5f, 0, 0)));
		Vector2 along = right - left;
		if (along.sqrMagnitude == 0f) return;
		value = Vector2.Dot((Vector2)Input.mousePosition - left, along) / along.sqrMagnitude;
	}
}

/// <summary>A vertical list: its children, top first, itemSize apart downwards from its origin.</summary>
public class UIWrapContent : MonoBehaviour
{
	public int itemSize = 100;
	public List<Transform> mChildren = new List<Transform>();

	/// <summary>Fills mChildren with the transform's children in their on-screen order, top first.</summary>
	public void SortBasedOnScrollMovement()
	{
		mChildren.Clear();
		for (int i = 0; i < transform.childCount; i++) mChildren.Add(transform.GetChild(i));
		mChildren = mChildren.OrderByDescending(t => t.localPosition.y).ToList();
	}

	/// <summary>Keeps every entry in its slot of the list (there is no scrolling to wrap around).</summary>
	public void WrapContent() { ResetChildPositions(); }

	public void ResetChildPositions()
	{
		for (int i = 0; i < mChildren.Count; i++)
			if (mChildren[i] != null) mChildren[i].localPosition = new Vector3(0, -i * itemSize, 0);
	}
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state) { if (go != null) go.SetActive(state); }
}
