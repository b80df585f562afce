/*
 * Moves a sprite object under its monster parent once, offsetting it so its parts root lines up,
 * and then decides whether the sprite is shown. Callers supply the objects through write-only
 * properties. Update retries each frame until the sprite object and the parent are both set and an
 * adjustment completes. SetIsAdjusted(false) makes Update run the adjustment again.
 */
using UnityEngine;

public class KaijuPositionAdjuster : MonoBehaviour
{
    private GameObject sSObject;
    private GameObject shadow;
    private GameObject kaijuParent;	
    private GameObject awakenAura;
	private bool isPositionAdjusted = false;
	private bool isLocal = false;
	// Indexes into the sprite's TableMaterial: parts drawn with the grey shader and with the attack outline shader.
	public int[] MadoGrayRendererIdx;
	public int[] MadoAttackViewRendererIdx;
	
	public GameObject SSObject {
		set {
			this.sSObject = value;
		}
		
	}
	
	public GameObject KaijuShadow {
		set {
			this.shadow = value;
		}
	}
	public GameObject KaijuParent {
		set {
			this.kaijuParent = value;
		}
	}
	public GameObject AwakenAura {
		set {
			this.awakenAura = value;
		}
	}
	
	public bool IsLocal {
		set {
			this.isLocal = value;
		}
	}
	// Use this for initialization
	public void Start ()
	{
	}
	
	// Update is called once per frame
	public void Update ()
	{
		if (this.sSObject == null || this.kaijuParent == null) {
			return;
		}
		if (!isPositionAdjusted) {
			AdjustPosition();
		}
	}
    
	private void AdjustPosition(){
		Script_SpriteStudio_PartsRoot scriptPartRoot =  sSObject.transform.GetComponentInChildren<Script_SpriteStudio_PartsRoot>();
        
		// An early return leaves isPositionAdjusted false, so the next Update tries again, for
		// example while the parts root still sits at local (0, 0).
		if (scriptPartRoot == null||scriptPartRoot.gameObject == null) { return;}
		Vector3 ssLocalPositionWithoutScale = new Vector3(scriptPartRoot.gameObject.transform.localPosition.x,scriptPartRoot.gameObject.transform.localPosition.y);
		if(ssLocalPositionWithoutScale == GameConst.VEC3_ZERO){return;}
		Vector3 ssLocalScale = new Vector3 (sSObject.transform.localScale.x, sSObject.transform.localScale.y);
		// The offset is the parts root's local x and y scaled by the sprite object's scale, with y
		// halved; the z term is always 0. For example, a root at (10, 40) with scale (2, 2) gives
		// (20, 40).
		Vector3 ssLocalPosition = new Vector3 (ssLocalPositionWithoutScale.x*ssLocalScale.x,ssLocalPositionWithoutScale.y*ssLocalScale.y*0.5f,ssLocalPositionWithoutScale.z*ssLocalScale.z);
		sSObject.transform.parent = kaijuParent.transform;
		if (shadow != null) {
			shadow.transform.localPosition = ssLocalPosition;
		}
		Transform ssTransform = sSObject.transform;
		ssTransform.localScale = ssLocalScale;
		// The sprite takes the negated offset while the shadow takes the positive one.
		ssTransform.SetLocalPosition (-ssLocalPosition.x, -ssLocalPosition.y, 0.0f);
		if (this.awakenAura != null) {
			awakenAura.transform.localPosition = this.sSObject.transform.localPosition;
		}
		Monster m = kaijuParent.GetComponent<Monster>();
		if (m == null) { 
			isPositionAdjusted = true;
			return;}
		// Front player monsters are shown: a local one fades in, and any other only when its
		// KaijuMaster is set, with a half-transparent shadow. Every other monster has its sprite
		// hidden.
		if (m is PlayerMonster && m.IsOnFront) {
			if (isLocal) {
				sSObject.SetActive(true);
				m.FadeIn(null);
			} else {
				if (m.KaijuMaster != null) {
					sSObject.SetActive(true);
					m.SetObjectsActiveSelf(true);
					if (shadow != null) {					
						shadow.SetActive(true);
						shadow.GetComponent <UISprite>().alpha = 0.5f;
					}
				}
			}
		} else {
			sSObject.SetActive(false);
		}
		isPositionAdjusted = true;
	}
	
	public void SetIsAdjusted(bool b){
		isPositionAdjusted = b;
	}
	
	/// <summary>
	/// Runs at once instead of waiting for Update, and activates the sprite object even if the
	/// adjustment returned early.
	/// </summary>
	public void ReAdjustPosition(){
		this.AdjustPosition();
		sSObject.SetActive(true);
	}
}
