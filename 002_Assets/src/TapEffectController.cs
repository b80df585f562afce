/*
 * Shows a pooled tap effect at the world point of each primary mouse press, taking the first
 * inactive effect and replaying its child tweens from the start.
 */
using UnityEngine;

public class TapEffect : MonoBehaviour
{
    public void Reset()
    {
        // Passing true also gathers tweeners on inactive children.
        var tweeners = GetComponentsInChildren<UITweener>(true);
        foreach(UITweener tweener in tweeners) {
            tweener.ResetToBeginning();
            tweener.enabled = true;
            tweener.PlayForward();
        }
    }

    public void TweenFinish()
    {
        gameObject.SetActive(false);
    }
}

public class TapEffectController : MonoBehaviour
{
    public TapEffect[] TapEffects;

    public Camera camera;

    public void Update()
    {
        if (Application.loadedLevelName == "p3_battle") return;

        if (Input.GetMouseButtonDown(0)) {
            // A z of 5 places the point 5 world units in front of the camera.
            Vector3 v = camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 5.0f));

            foreach(TapEffect effect in TapEffects) {
                if (effect.gameObject.activeSelf) continue;

                effect.transform.position = v;
                effect.gameObject.SetActive(true);
                effect.Reset();

                // Only one effect is used per press; if every effect is active, the press shows
                // nothing.
                break;
            }
        }
    }
}
