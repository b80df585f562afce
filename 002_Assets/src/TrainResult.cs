/*
 * Shows one of several result objects for a training outcome and plays a sound effect. Start hides
 * all of them, but only when Set has not already run.
 */
using UnityEngine;
using Ixvorio.GProject.Client.Messages;

public class TrainResult : MonoBehaviour {

    public GameObject[] resultObj;

    private bool isSet;

    [field: HideInInspector] public TrainingResult TrainingResult { get; set; }

	public void Awake(){}

	public void Start () {
        // Skips the hiding when Set ran before Start, so the result Set chose stays visible.
        if (!isSet)
        {
            foreach (GameObject g in resultObj)
            {
                g.SetActive(false);
            }
        }
	}
	
	public void Update () {}

    public void Set(int resultType)
    {
        foreach (GameObject g in resultObj)
        {
            g.SetActive(false);
        }

        // An out-of-range resultType leaves every result object hidden, but the sound still plays.
        if(0<=resultType && resultType < resultObj.Length){
            resultObj[resultType].SetActive(true);
        }

        // SE再生
        SoundManager.Instance.PlaySE("80004", null);

        isSet = true;
    }
}
