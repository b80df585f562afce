/*
 * Plays an awakening effect. Set turns on one activator per material item, and on the last
 * activator it shows as many effect children as the rank and delays the start by rank. OnEnable
 * hides the inner animation object each time the component is enabled.
 */
using UnityEngine;


public class AwakeAnimation : MonoBehaviour
{
    public GameObject animationObj;
    public ObjectActivater[] activator;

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

    public void Set(int itemNum, int rankNum)
    {
        animationObj.SetActive(true);

        //最後以外は素材分だけOnに
        int i = 0;
        // Every activator but the last stands for a material slot, so after the loop i is the last
        // index; at least one activator is needed or the indexing below fails.
        for (i = 0; i < activator.Length - 1; i++)
        {
            if (i < itemNum)
            {
                activator[i].gameObject.SetActive(true);
                activator[i].Initialize();
            }
            else
                activator[i].gameObject.SetActive(false);
        }


        //最後はランクによって爆発数を変更
        GameObject[] prefabList = activator[i].Prefabs;
        foreach (var obj in prefabList)
        {
            for (var j = 0; j < obj.transform.childCount; j++)
            {
                Transform child = obj.transform.GetChild(j);
                // Children past rankNum are hidden, so rank 3 shows the first three children of
                // each prefab.
                if (j < rankNum)
                    child.gameObject.SetActive(true);
                else
                    child.gameObject.SetActive(false);
            }
        }

        //ランクによって演出タイミングを調整
        activator[i].ActivationDelay[0] = 2.9f + (rankNum - 1) * 0.2f;

        // The delay set just above is 2.9 + (rankNum - 1) * 0.2 seconds, e.g. 3.3 for rank 3, and
        // must be in place before this Initialize.
        activator[i].Initialize();

        this.gameObject.SetActive(true);
    }

    public void OnEnable()
    {
        //演出は使わず、exContents内の演出に切り替え
        animationObj.SetActive(false);
    }

    public void DisableAnimation()
    {
        animationObj.SetActive(false);
    }

}
