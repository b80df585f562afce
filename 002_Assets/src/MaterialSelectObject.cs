/*
 * A single tappable material entry that stores its image key, CharaId and status flags, and
 * reports taps to the parent TrainingEvolutionController.
 */
using UnityEngine;

public class MaterialSelectObject : MonoBehaviour {

    private string imageName;

    public int CharaId { get; set; }
    public int Status { get; set; }
    public string ImageName { get { return imageName; } set { imageName = value; } }

	// Use this for initialization
    public void Start()
    {

	}
	
	// Update is called once per frame
    public void Update()
    {

	}

    /// <summary>
    /// Redraws its own texture from the atlas, then puts CharaId into the controller's first empty
    /// slot. When all slots are full, the id is not stored.
    /// </summary>
    public void onTap()
    {

        TrainingEvolutionController t = GetComponentInParent<TrainingEvolutionController>();

        UITexture img = GetComponentInChildren<UITexture>();
        img.mainTexture = t.Atlas;
        img.uvRect = t.UvMap[imageName];
        t.setCharacterId(CharaId);


    }

    public void updateEnable()
    {
        
    }
}
