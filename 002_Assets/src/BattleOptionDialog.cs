/*
 * Battle option dialog that adds a toggle for showing element icons. The setting is stored in
 * PlayerPrefs under a key whose missing value defaults to 1 (shown). Toggling updates the icon
 * object and the switch sprite immediately, but the value is saved only when the dialog is
 * confirmed. OnEnable reloads the saved value each time the dialog opens.
 */
using UnityEngine;

public class BattleOptionDialog : OptionDialog
{
    private int elementParam;

    private const string PERF_KEY_ELEMENT_ICON = "elementIconEnable";

    [SerializeField]
    private UIButton elementIconButton;


    [SerializeField]
    private GameObject elementIconObj;

    public override void Awake()
    {
        this.elementIconObj.SetActive(PlayerPrefs.GetInt(BattleOptionDialog.PERF_KEY_ELEMENT_ICON, 1) == 1);
    }
    public override void OnEnable()
    {
        base.OnEnable();
        this.elementParam = PlayerPrefs.GetInt(BattleOptionDialog.PERF_KEY_ELEMENT_ICON, 1);
        this.ChengeSprite();
    }
    public override void OnClickEnter()
    {
        base.OnClickEnter();
        PlayerPrefs.SetInt(BattleOptionDialog.PERF_KEY_ELEMENT_ICON, this.elementParam);
    }
    public void OnClickElementEnable()
    {
        // Flips between 0 and 1.
        this.elementParam = 1 - this.elementParam;
        this.ChengeSprite();
        this.elementIconObj.SetActive(this.elementParam == 1);
    }

    /// <summary>
    /// Uses the same on/off sprite for the normal, hover, pressed and disabled states so the switch
    /// looks identical in every state; all three locals point at the same button.
    /// </summary>
    private void ChengeSprite()
    {
        UISprite elementIconButtonSprite = this.elementIconButton.GetComponent<UISprite>();

        UIButton targetButton1 = this.elementIconButton;
        UIButton targetButton2 = this.elementIconButton;
        UIButton targetButton3 = this.elementIconButton;

        string sprite = this.elementParam == 0 ? "switch_off" : "switch_on";

        elementIconButtonSprite.spriteName = sprite;

        targetButton3.disabledSprite = sprite;
        targetButton2.pressedSprite = sprite;
        this.elementIconButton.normalSprite = sprite;
        targetButton1.hoverSprite = sprite;
    }

} 
