/*
 * A battle tutorial dialog that shows its close button only on the last page and, when closed,
 * writes the checkbox state to two PlayerPrefs flags.
 */
using UnityEngine;


public class TutrialDialogForBattle : TutorialDialog
{
    [SerializeField] private UIButton closeButton;


    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        base.Update();
    }

    public override void OnClickedPager() {
        base.OnClickedPager();

        // The last page is at imageObj.Length - 1, so with 3 images the button appears at index 2.
        closeButton.gameObject.SetActive(imageIdx >= imageObj.Length - 1);
    }

    public void CloseSelf() {
        PlayerPrefs.SetInt("isBattleAccessed", IsChecked ? 1 : 0);
        PlayerPrefs.SetInt("isAccessedOn2.0", IsChecked ? 1 : 0);
        DialogManager.CloseDialogAtName(GetComponent<Dialog2>().DialogName, true);
    }
}
