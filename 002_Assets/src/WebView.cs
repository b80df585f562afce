/*
 * Builds a WebViewObject in Awake, loads url into it hidden, and places it with margins from
 * sizeRate and posRate; Open and Close toggle visibility.
 */
using UnityEngine;

public class WebView : MonoBehaviour
{
	public string url;

	public Vector2 posRate;
	public Vector2 sizeRate;
	
	WebViewObject webViewObject;
	
	void Awake()
	{
		// default value.
		if (sizeRate.x <= 0 || sizeRate.y <= 0)
		{
			sizeRate.x = 1.0f; // 100%
			sizeRate.y = 1.0f; // 100%
		}
		
		var obj = new GameObject("WebViewObject");
		webViewObject = obj.AddComponent<WebViewObject>();

		webViewObject.Init((msg) => { Debug.Log(msg); });
		webViewObject.LoadURL(url);
		// Width 1000, sizeRate.x 0.8 and posRate.x 0.05 give a left margin of 150 and a right
		// margin of 50, moving the view right.
		webViewObject.SetMargins(
			(int)(Screen.width * ((1.0f - sizeRate.x) / 2.0f + posRate.x)),
			(int)(Screen.height * ((1.0f - sizeRate.y) / 2.0f + posRate.y)),
			(int)(Screen.width * ((1.0f - sizeRate.x) / 2.0f - posRate.x)),
			(int)(Screen.height * ((1.0f - sizeRate.y) / 2.0f - posRate.y)));
		webViewObject.SetVisibility(false);
	}

	void Start()
	{
	}

	void Update()
	{
	}

	public void Open()
	{
		webViewObject.SetVisibility(true);
	}
	
	public void Close(){
		webViewObject.SetVisibility(false);
		
	}
}
