/*
 * Holds an Animator reference set on the component; Start and Update are empty.
 */
using UnityEngine;

public class StampInfo : MonoBehaviour
{
    public Animator StampAnimator;

    void Start()
    {
    }

    void Update()
    {
    }
}
