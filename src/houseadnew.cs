/*
 * Fetches a house banner ad, shows it on this object and opens the advertiser's link on tap. Start
 * runs loadbanner, which asks the server for ad data, downloads the image and then adds a
 * UITexture that draws it through tempmat at depth 20. Tapping runs makeclick, which needs
 * bannerurl to have been set by loadbanner first. tempmat must be assigned before the image
 * finishes loading.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;



[AddComponentMenu("NGUI/Interaction/Button")]
public class houseadnew : MonoBehaviour
{
	public Save_score saves;
	public int timer; 
	public bool destroyads;

	Texture2D bannerimg;
	string bannerurl;
	bool loadedinfo;
	private float ratioscale;

	private float newObjectWidth ;
	private float newObjectHeight ;
	string bannerid="YOUR_BANNER_ID";

	public int bwidth = 200;
	public int bheight = 166;
	
	public float bxp=0.75f;
	public float byp=0.4f;
	
	void Start () {
		StartAds();
	}
	public void StartAds()
	{
		print(Application.loadedLevelName);
		bannerid="YOUR_BANNER_ID";
		
			StartCoroutine(loadbanner());

	}






	
	public static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();
	void OnClick ()
	{	 print("click");
		StartCoroutine(makeclick());	 
	}
	
	IEnumerator loadbanner()
	{
	MonoBehaviour.print(" loadhttp://mads.welbevel.com/md.request.php?s="+bannerid+"&o=YOUR_CLIENT_ID&rt=android_app&u=Mozilla&o2=null&t=0&connection_type=null&listads=&c.mraid=1&sdk=banner&u_wv=MozillaAndroid");
		
		WWW www = new WWW("http://mads.welbevel.com/md.request.php?s="+bannerid+"&o=YOUR_CLIENT_ID&rt=android_app&u=Mozilla&o2=null&t=0&connection_type=null&listads=&c.mraid=1&sdk=banner&u_wv=MozillaAndroid");
		
		yield return www;
		// The reply must hold at least three "-vg-"-separated fields: index 1 is the click base
		// URL and index 2 the image URL. With fewer fields the indexing throws and no banner is
		// shown.
		string[] arr = www.text.Split (new string[] {"-vg-"}, System.StringSplitOptions.None);
				bannerurl = arr[1];
		
				www = new WWW (arr [2]);
				// LoadImageIntoTexture resizes this texture to the downloaded image, so 300x250 is
				// only a starting size.
				bannerimg= new Texture2D(300,250,TextureFormat.RGB565,false);
				 
				yield return www;
				www.LoadImageIntoTexture (bannerimg);
		print("start " + Screen.width);
		float ratioscale=1;

				newObjectWidth = bwidth;
		newObjectHeight = bheight;
		
		Vector3 scale = new Vector3((float)(Screen.width/800),(float)(Screen.height/600),1);
				loadedinfo=true;
		
		
		MonoBehaviour.print("loadbanner");
		gameObject.AddComponent(typeof(UITexture));
				tempmat.mainTexture=	bannerimg;
		gameObject.GetComponent<UITexture>().material=tempmat;
		gameObject.GetComponent<UITexture>().shader=null;
		// Depth 20 draws the banner above NGUI widgets with lower depth.
		gameObject.GetComponent<UITexture>().depth=20;
	}
	
	IEnumerator makeclick()
	{
		
				WWW www3 = new WWW(bannerurl+"&givelink=1");
				yield return www3;
				Uri target;
				// Only an absolute http or https address from the reply is opened; anything else
				// is ignored.
				if (Uri.TryCreate (www3.text.Trim (), UriKind.Absolute, out target)
				    && (target.Scheme == Uri.UriSchemeHttp || target.Scheme == Uri.UriSchemeHttps))
					Application.OpenURL (www3.text);
	
	
	}
	
	void OnDestroy ()
	{
		startadonce=false;   
		
		print("bye ads");
	}

	public Material tempmat;
	public bool startadonce;
}
