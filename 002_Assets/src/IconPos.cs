/*
 * Moves three top icons down once to clear a banner, driven by NoahHandler state. Update restores
 * the recorded positions when TopIconReset is set, then shifts the icons once the banner is
 * active, visible and has positive height.
 */
using UnityEngine;

public class IconPos : MonoBehaviour {
	public GameObject Idview;
	public GameObject CacheIcon;
	public GameObject MobileChangeIcon;
	bool isSet = false;
	Vector3 defaultIdPos;
	Vector3 defaultCachePos;
	Vector3 defaultMobilePos;
	public void Start () {
		defaultIdPos	= Idview.transform.localPosition;
		defaultCachePos = CacheIcon.transform.localPosition;
		defaultMobilePos= MobileChangeIcon.transform.localPosition;
	}
	
	// Update is called once per frame
	public void Update () {
		if(NoahHandler.TopIconReset) {
			NoahHandler.TopIconReset = false;
			isSet = false;
			Idview.transform.localPosition			= defaultIdPos;
			CacheIcon.transform.localPosition		= defaultCachePos;
			MobileChangeIcon.transform.localPosition= defaultMobilePos;
		}
		if(isSet) {
			return;
		}
		if(NoahHandler.NoahActive == false) {
			return;
		}
		if(NoahHandler.ViewBanner == false) {
			return;
		}
		if(NoahHandler.BannerSize.y <= 0) {
			return;
		}
		Vector3 v = Idview.transform.localPosition;
		v.y	-= NoahHandler.BannerSize.y;
		Idview.transform.localPosition = v;

		// CacheIcon takes MobileChangeIcon's shifted spot, and MobileChangeIcon drops a further
		// sprite height plus 20: with banner 100, icon at y 0 and sprite 50, they end at -100 and
		// -170.
		v = MobileChangeIcon.transform.localPosition;
		v.y -= NoahHandler.BannerSize.y;
		CacheIcon.transform.localPosition = v;

		v.y -= MobileChangeIcon.GetComponentInChildren<UISprite>().localSize.y + 20;
		MobileChangeIcon.transform.localPosition = v;
		
		isSet	= true;
	}
}
