/*
 * Times the prologue animation with Invoke: Start schedules the appearance after godzillaApearTime
 * and the touch screen after 30 seconds. StartAnimation then schedules the breath and beam effects
 * relative to its own call. The beam briefly slows Time.timeScale and shakes the view, then
 * shrinks away and is destroyed. Invoke timers run on scaled time, so delays pending during the
 * slowdown stretch by the same factor.
 */
using UnityEngine;

public class godzillaPrologueController : MonoBehaviour {

    [SerializeField]
    private Script_SpriteStudio_PartsRoot godzilla;
    [SerializeField]
    private GameObject beamObject;
    [SerializeField]
    private GameObject breathObject;
    [SerializeField]
    private Vector3 beamPos;
    [SerializeField]
    private Vector3 breathPos;
    [SerializeField]
    private Shake shake;
    [SerializeField]
    private float breathStartTime;
    [SerializeField]
    private float beamStartTime;
    [SerializeField]
    private float beamEndTime;
    [SerializeField]
    private float godzillaApearTime;
    [SerializeField]
    private Transform effectViewTrf;
    [SerializeField]
    private GameObject toutchScreen;

    private GameObject beam;

	// Use this for initialization
	public void Start () {
        Invoke("StartAnimation", godzillaApearTime);
        Invoke("ActivateToutchScreen", 30f);
	}
	
	// Update is called once per frame
	public void Update () {
	
	}

    private void ActivateToutchScreen()
    {
        toutchScreen.SetActive(true);
    }

    public void StartAnimation()
    {
        godzilla.transform.parent.gameObject.SetActive(true);
        // After any animation ends, the parts root switches to "0stand", so the character settles
        // into its stand animation.
        godzilla.FunctionPlayEnd = (GameObject gameObject) =>
        {
            int index = godzilla.AnimationGetIndexNo("0stand");
            godzilla.AnimationPlay(index, 0, -1, 0.0f, Script_SpriteStudio_PartsRoot.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);
            return true;
        };

        Invoke("ApearBreathEffect", breathStartTime);
        Invoke("ApearBeamEffect", beamStartTime);
    }

    private void ApearBreathEffect() { ApearEffect(breathObject, breathPos); }
    private void ApearBeamEffect()
    {
        // Slows the game to 0.3 speed; the 0.2-second ResetTimeScale timer is scaled too, so
        // normal speed returns after about 0.67 real seconds.
        Time.timeScale = 0.3f;
        beam = ApearEffect(beamObject, beamPos);
        shake.StartShake();
        Invoke("ScaleOutBeam", beamEndTime);
        Invoke("ResetTimeScale", 0.2f);
    }

    private void ResetTimeScale()
    {
        Time.timeScale = 1.0f;
    }

    private GameObject ApearEffect(GameObject pref, Vector3 pos)
    {
        var effect = Instantiate(pref) as GameObject;
        effect.SetActive(true);

        // Assigning transform.parent keeps the world transform, which changes localScale under a
        // scaled parent, so the prefab's local scale is saved and restored.
        var scale = effect.transform.localScale;
        effect.transform.parent = effectViewTrf;
        effect.transform.localScale = scale;

        // The effect starts at the mouth part when it is found, with its local z set to 0 under
        // effectViewTrf.
        GameObject mouth = godzilla.FindDeep("effect_mouth", true);
        if(mouth != null)
        {
            effect.transform.position = mouth.transform.position;
        }
        
        effect.transform.SetLocalPositionZ(0f);

        AutoPositionAdjuster adjust = effect.AddComponent("AutoPositionAdjuster") as AutoPositionAdjuster;
        if(adjust != null)
        {
            adjust.SetTransform(mouth.transform);
        }

        return effect;
    }

    private void ScaleOutBeam()
    {
        Vector3 tmpScale = beam.transform.localScale;
        TweenScale ts = TweenScale.Begin(beam, 1f, new Vector3(0f, tmpScale.y, tmpScale.z));
        // With ignoreTimeScale false, the one-second shrink of x to 0 follows Time.timeScale; the
        // beam object is destroyed when it finishes.
        ts.ignoreTimeScale = false;
        ts.SetOnFinished(new EventDelegate(delegate ()
        {
            Destroy(beam);
        }));
    }
}
