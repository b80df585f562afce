/*
 * Lays out and animates the rank stars on the result screen. MakeStars records the rank and
 * creates five star objects if none exist yet. StartAnimation hides every star, then positions and
 * plays the first kaijuRank of them in a row.
 */
using UnityEngine;

public class GachaResultStarAnimationController : MonoBehaviour {

    [SerializeField]
    private GameObject starPref;
    /// <summary>
    /// Starting X for each rank, indexed by rank - 1, so each star count can be centred
    /// differently.
    /// </summary>
    [SerializeField]
    float[] leftTopStarsXPos;

    [SerializeField]
    private GachaResultStarAnimation[] stars;
    [SerializeField]
    private float offsetX;

    [SerializeField]
    private int kaijuRank = 3;
    // Use this for initialization

    public void Awake()
    {
    }

    public void MakeStars(int rank)
    {
        kaijuRank = rank;
        // Stars are built only once; later calls only store the new rank.
        if (stars == null || stars.Length == 0)
        {
            stars = new GachaResultStarAnimation[5];
            for (int i = 0; i < 5; i++)
            {

                GameObject obj = (GameObject)Instantiate(starPref);
                stars[i] = obj.GetComponent<GachaResultStarAnimation>();
                // Each star's depth is raised by its index, so later stars draw over earlier ones.
                obj.GetComponent<UISprite>().depth += i;
                obj.transform.parent = gameObject.transform;
                obj.transform.SetLocalPosition(0, 0, 0);
                obj.SetActive(false);
            }
        }


    }
    public void Start()
    {

    }

    // Update is called once per frame
    public void Update()
    {

    }

    /// <summary>
    /// 表示をするランクを設定
    /// </summary>
    public int KaijuRank
    {
        // Sets the rank without building stars, unlike MakeStars.
        set
        {
            kaijuRank = value;
        }
    }
    public void StartAnimation()
    {
        foreach (GachaResultStarAnimation star in stars)
        {
            // Every star is hidden first, so a lower rank does not leave extra stars from an
            // earlier call.
            star.gameObject.SetActive(false);

        }
        // kaijuRank must not exceed the number of stars or the length of leftTopStarsXPos. For
        // example, rank 3 with leftTopStarsXPos[2] = -40 and offsetX 40 places stars at -40, 0 and
        // 40.
        for (int i = 0; i < kaijuRank; i++)
        {
            stars[i].gameObject.transform.SetLocalPositionX(leftTopStarsXPos[kaijuRank - 1] + offsetX * i);
            stars[i].StartAnimation(i);
        }


    }


}
