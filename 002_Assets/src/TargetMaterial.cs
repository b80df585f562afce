/*
 * Slot widget for one material position: setDefaultImage shows the atlas image under key "1" and
 * clears this slot's id in the parent TrainingEvolutionController.
 */
using UnityEngine;

public class TargetMaterial : MonoBehaviour {

    /// <summary>
    /// Set in the inspector. It selects the controller slot and must be within 0–4.
    /// </summary>
    [SerializeField]
    private int index;

    public void Awake()
    {

    }


	// Use this for initialization
    public void Start()
    {

	}

	// Update is called once per frame
    public void Update()
    {

	}

    public void setDefaultImage()
    {

        TrainingEvolutionController t = GetComponentInParent<TrainingEvolutionController>();

        UITexture img = GetComponentInChildren<UITexture>();
        img.mainTexture = t.Atlas;
        img.uvRect = t.UvMap["1"];

        t.setCharacterId(-1, index);



    }
}
