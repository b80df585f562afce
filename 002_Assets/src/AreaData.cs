/*
 * Draws one connecting line from this area to a given point. Awake creates the line from the
 * prefab under this object's parent and hides it, and SetArea aims the line and shows it.
 */
using Ixvorio.GProject.Client.Models;

using UnityEngine;

public class AreaData : MonoBehaviour
{
    public GameObject linePosObj;
    public GameObject linePf;

    private GameObject lineObj;
    private Line lineScript;

    private void Awake()
    {
        this.lineObj = (GameObject)Instantiate(this.linePf, new Vector3(0, 0, 0), Quaternion.identity);
        // Parenting to this object's parent puts the line in the same local space as the
        // transform.localPosition that SetArea uses.
        this.lineObj.transform.parent = this.transform.Find("../").transform;
        this.lineObj.transform.localPosition = new Vector3(0, 0, 0);
        this.lineObj.transform.localScale = new Vector3(1, 1, 1);
        this.lineScript = this.lineObj.GetComponent<Line>();
        this.Init();
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void Init()
    {
        this.lineObj.SetActive(false);
    }

    public void SetArea(Vector3 linePos)
    {
        this.lineScript.SetLine(linePos, this.transform.localPosition + this.linePosObj.transform.localPosition, 1, 1f);
        this.lineObj.SetActive(true);
    }
}
