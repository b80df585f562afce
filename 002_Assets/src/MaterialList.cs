/*
 * Builds and scores a grid of material selector objects under this object. Awake loads one prefab
 * and places ten copies in two rows of five. Each copy gets its picture from the parent
 * TrainingEvolutionController's atlas and stores an image key and CharaId on its
 * MaterialSelectObject. Start then calls setStatus, which combines baseCheck and checkMaterial
 * into one TrainingEvolutionController flag value per object. checkMaterial reads that
 * controller's slot array, so the values depend on which slots are filled when setStatus runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MaterialList : MonoBehaviour
{

    /// <summary>
    /// Holds the spawned selectors in creation order. setStatus and updateEnable both walk this
    /// list.
    /// </summary>
    private List<GameObject> materialList = new List<GameObject>();

    public void Awake()
    {

        UnityEngine.Object material = Resources.Load("Prefabs/p1_monster/p1-1_training/materialSelectObject");
        Transform parent = this.gameObject.transform;

        // Positions step by 100 local units, so the objects run from (0,0,0) to (400,100,0).
        for (int y = 0; y < 2; y++)
        {

            for (int x = 0; x < 5; x++)
            {

                GameObject selectObj = (GameObject)Instantiate(material);
                selectObj.transform.parent = parent;
                selectObj.transform.localScale = new Vector3(1, 1, 1);

                selectObj.transform.localPosition = new Vector3(x * 100, y * 100, 0);
                
                // Every object gets the same image key "12" and CharaId 12.
                setImage(selectObj, "12", 12);

                materialList.Add(selectObj);
            }
        }


    }

    public void setStatus()
    {
        foreach (GameObject g in materialList)
        {

            MaterialSelectObject t = g.transform.GetComponent<MaterialSelectObject>();

            // With every check returning true: empty slots and CharaId not yet in a slot give
            // 8|4|1 = 13. Empty slots with CharaId already present give 8|4|32 = 44. No empty slot
            // gives 8|2 = 10.
            int status = baseCheck();
            status = checkMaterial(status, t.CharaId);

            t.Status = status;
        }

    }

    void updateEnable()
    {
        foreach (GameObject g in materialList)
        {
            MaterialSelectObject t = g.transform.GetComponent<MaterialSelectObject>();
            t.updateEnable();

        }
    }

    int checkMaterial(int status, int charaId)
    {
        TrainingEvolutionController t = GetComponentInParent<TrainingEvolutionController>();

        // SELECT_MATERIAL_NO is set only when all five controller slots are filled. Otherwise OK
        // or SELECTED is set, never both.
        if (t.checkEmpty())
        {
            if (checkReality())
            {
                status |= TrainingEvolutionController.SELECT_MATERIAL_EVOLUTION;
            }
            
            if (t.checkSelected(charaId))
            {
                status |= TrainingEvolutionController.SELECT_MATERIAL_SELECTED;

            }
            else
            {
                status |= TrainingEvolutionController.SELECT_MATERIAL_OK;
            }

        }
        else
        {
            status |= TrainingEvolutionController.SELECT_MATERIAL_NO;

        }

        return status;
    }

    bool checkReality(){
        return true; 
    }

    int baseCheck()
    {
        // The result is SELECT_BASE_OK only when both checkRank and checkConfig pass. Every other
        // path gives SELECT_BASE_NO.
        int ret = TrainingEvolutionController.SELECT_BASE_NO;

        if (checkRank())
        {
            if (checkConfig())
            {
                ret = TrainingEvolutionController.SELECT_BASE_OK;
            }
            else
            {
                ret = TrainingEvolutionController.SELECT_BASE_NO;
            }
        }
        else
        {
            ret = TrainingEvolutionController.SELECT_BASE_NO;
        }

        return ret;
    }

    bool checkConfig()
    {

        return true;
    }

    bool checkRank()
    {

        return true;
    }


    private void setImage(GameObject obj, string imageName, int charaId)
    {

        TrainingEvolutionController t = GetComponentInParent<TrainingEvolutionController>();

        // Uses the first UITexture found in the child hierarchy and the atlas UV rect stored under
        // imageName. UvMap's indexer throws if that key is missing.
        UITexture img = obj.transform.GetComponentInChildren<UITexture>();
        img.mainTexture = t.Atlas;
        img.uvRect = t.UvMap[imageName];

        MaterialSelectObject mso = obj.transform.GetComponent<MaterialSelectObject>();
        mso.ImageName = imageName;
        mso.CharaId = charaId;
    }


	public void Start () {
        setStatus();
	}
	
	public void Update () {
	
	}
}
