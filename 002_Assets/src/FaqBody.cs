/*
 * One expandable FAQ entry: Set fills the title and body from a help record and sizes the
 * background to the body. A click asks the owning DrawFaq to open or close the space, using the
 * stored height, and blocks further clicks while DrawFaq reports an animation.
 */
using UnityEngine;

public class FaqBody : MonoBehaviour {

	public UILabel titleText;
	public UILabel bodyText;
	public UISprite bodyBg;
	public GameObject bodyObj;

	private DrawFaq drawFaq;
	private int height;
	private bool isOpen;


	// Use this for initialization
	public void Awake () {
	
	}
	void Start () {
		// Entries start collapsed; OnClick shows the body again.
		bodyObj.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Set(Ixvorio.OnlineGameBase.Client.ClientModels.Help.HelpMaster mas,DrawFaq faq){
		drawFaq = faq;
		titleText.text = mas.Title;
		// Turns the two-character sequence backslash-n in the stored body into real line breaks
		// before the label is measured.
		bodyText.text = mas.Body.Replace(@"\n","\n");
		// The label's height plus 40 padding is both the background height and the amount DrawFaq
		// opens or closes.
		height = (int)bodyText.localSize.y + 40;
		bodyBg.SetDimensions((int)bodyBg.localSize.x, height);
	}

	public void OnClick(){
		// Clicks during an animation are dropped, so isOpen never gets out of step with the
		// layout.
		if ( drawFaq.InAnimation ) return ;
		if ( !isOpen ){
			drawFaq.OpenContent(gameObject,height);
			bodyObj.SetActive(true);
			isOpen = true;
		}else{
			drawFaq.CloseContent(gameObject,height);
			bodyObj.SetActive(false);
			isOpen = false;
		}
		// Set after either branch; this class never clears it.
		drawFaq.InAnimation = true;
	}

	public DrawFaq DrawFaq{
		get{
			return drawFaq;
		}
		set{
			drawFaq = value;
		}
	}
}
