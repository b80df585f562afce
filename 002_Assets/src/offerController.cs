/*
 * At start, shows its game object only when a shared instance's offer flag is set, otherwise hides
 * it.
 */
using UnityEngine;

public class offerController : MonoBehaviour
{
    public offerController()
    {

    }

    // Use this for initialization
    public void Start()
    {
      this.gameObject.SetActive(NoahUnity.Noah.Instance.GetOfferFlag());
    }
}
