/*
 * Fills and shows a reward dialog for one reward group. Assing builds lookup tables, writes the
 * title, the first item's count and an item list, sizes the text collider and picks the icon.
 * ShowWithData shows the group's own description instead. SelectRewardIcon reads the item kind
 * from the item id and either sets a sprite or has the IconFactory build a kaiju, power core or
 * awake icon, which SetIconScale then sizes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvorio.GProject.Client.Models;
using Ixvorio.GProject.Client.Messages;
using UnityEngine;


/// <summary>
/// reward group dialog.
/// </summary>
public class RewardDialog : Dialog2 {	
	/// <summary>
	/// To initialize, store the something.
	/// </summary>
	[SerializeField]
	UILabel titleLabel;
	[SerializeField]
	UILabel descriptionLabel;
	[SerializeField]
	UISprite iconImage;
	[SerializeField]
	UILabel[] itemNumLabels;
	[SerializeField]
	UIButton okButton;
	[SerializeField]
	UIScrollView body;
    public BoxCollider TextCollider;


	private RewardGroupMaster rewardGroupMaster;
	private List<Ixvorio.GProject.Client.Models.RewardItemMaster> rewardItemMasters;

    Dictionary<long, PowerCoreMaster> allCoreMasters;
    Dictionary<long, AwakeItemMaster> allAwakeMasters;
    Dictionary<long, KaijuMaster> allKaijuMasters;
    /// <summary>
    /// Start this instance.
    /// </summary>
    public override void Start(){
        base.Start();
	}

	/// <summary>
	/// update this instance.
	/// </summary>
	public void Update ()
	{	
	}

    public void Assing(RewardGroupMaster groupMaster, List<RewardItemMaster> rewardItemMasters, List<ItemMaster> itemMasters, PowerCoreMaster[] coreMasters, AwakeItemMaster[] awakeMasters, KaijuMaster[] kaijuMasters)
    {
        // Power cores are keyed by id * 10 + level, the same key SelectRewardIcon builds from
        // itemId and Param1; e.g. id 300005 at level 3 gives 3000053. ToDictionary throws on a
        // duplicate key.
        Assing(groupMaster, rewardItemMasters, itemMasters.ToDictionary(x => x.ItemMasterId), coreMasters.ToDictionary(x => x.PowerCoreMasterId * 10 + x.Level), awakeMasters.ToDictionary(x => x.AwakeItemMasterId), kaijuMasters.ToDictionary(x => x.KaijuMasterId));
    }

	public void Assing (RewardGroupMaster groupMaster, List<RewardItemMaster> rewardItemMasters, Dictionary<long, ItemMaster> itemMasters, Dictionary<long, PowerCoreMaster> coreMasters, Dictionary<long, AwakeItemMaster> awakeMasters, Dictionary<long, KaijuMaster> kaijuMasters)
	{		
        descriptionLabel.text = string.Empty;

        allCoreMasters = coreMasters;
        allAwakeMasters = awakeMasters;
        allKaijuMasters = kaijuMasters;

		rewardGroupMaster = groupMaster;

		var targetRewardItemMasters = rewardItemMasters.Where (x => x.RewardGroupMasterId == groupMaster.RewardGroupMasterId).ToList();
       
		// Only items of this group count, and the first match gives the count label, so at least
		// one match is required.
		var itemMaster = targetRewardItemMasters[0];
		titleLabel.text = groupMaster.RewardTitle;
		itemNumLabels[0].text = "×" + itemMaster.ItemNum;

		foreach(var master in targetRewardItemMasters){
			// Adds a line of name, two spaces and count; every ItemMasterId must be in itemMasters
			// or the lookup throws.
			descriptionLabel.text += string.Empty + itemMasters[master.ItemMasterId].Name + "  " + master.ItemNum + "\n";
		}
		descriptionLabel.text += "\n\n以上のアイテムを入手しました。";

		// ダイアログ描画に渡せるように
		base.bodyText = descriptionLabel.text;

		// The collider height follows the printed text and its center sits half that height down,
		// so it spans from y 0 to the bottom of the text.
		TextCollider.size = new Vector3(TextCollider.size.x, descriptionLabel.printedSize.y, 0.0f);
		TextCollider.center = new Vector3(TextCollider.center.x, -descriptionLabel.printedSize.y * 0.5f, 0.0f);
		body.ResetPosition();

        SelectRewardIcon(groupMaster, itemMaster);
	}
    private void SelectRewardIcon(RewardGroupMaster groupMaster, RewardItemMaster itemMaster)
    {
        var itemId = itemMaster.ItemMasterId;
        // Integer division by 10000 gives the kind: 10023 gives 1 (awake item by itemId), 90012
        // gives 9 (kaiju by Param2, level Param1), and 300005 gives 30 (power core by itemId and
        // Param1). Any other kind uses ImageName.
        int itemType = (int)(itemId / 10000);

        long Param1 = itemMaster.Param1;
        long Param2 = itemMaster.Param2;

        var iconObj = iconImage.gameObject;
        var iconPos = iconObj.transform.localPosition;
        // The sprite stays hidden for factory icons and when the needed master is missing.
        iconObj.SetActive(false);

        // アイコン作成コールバック
        switch (itemType)
        {
            default:
                iconImage.spriteName = itemMaster.ImageName;
                iconObj.SetActive(true);
                break;

            case 1:
                if (allAwakeMasters.ContainsKey(itemId))
                {
                    var master = allAwakeMasters[itemId];
                    // The callback puts the new icon at the sprite's position, scales it to the
                    // sprite width less 10 and copies the sprite's name.
                    SceneManager.sceneManager.IconFactory.CreateAwakeIcon(master, this.gameObject, 18, (Action<AwakeIcon2>)((icon) =>
                    {
                        iconObj = icon.gameObject;
                        icon.SetPos(iconPos);
                        SetIconScale(icon, iconImage.localSize.x - 10f);
                        iconObj.name = iconImage.name;
                    }), null);
                }
                break;

            case 9:
                if (allKaijuMasters.ContainsKey(Param2))
                {
                    var master = allKaijuMasters[Param2];
                    SceneManager.sceneManager.IconFactory.CreateKaijuIcon(master, this.gameObject, 18, IconFactory.KAIJU_ICON_SIZE.MIDDLE, (Action<KaijuIcon2>)((icon) =>
                    {
                        iconObj = icon.gameObject;
                        icon.SetPos(iconPos);
                        SetIconScale(icon, iconImage.localSize.x - 10f);
                        iconObj.name = iconImage.name;
                        icon.SetLevel((int)Param1);
                    }), null);
                }
                break;

            case 30:
            case 31:
                var coreId = itemId * 10 + Param1;
                if (allCoreMasters.ContainsKey(coreId))
                {
                    var master = allCoreMasters[coreId];
                    SceneManager.sceneManager.IconFactory.CreatePowerCoreIcon(master, this.gameObject, 18, IconFactory.POWER_CORE_ICON_TYPE.NORMAL, (Action<PowerCoreIcon2>)((icon) =>
                    {
                        iconObj = icon.gameObject;
                        icon.SetPos(iconPos);
                        SetIconScale(icon, iconImage.localSize.x - 10f);
                        iconObj.name = iconImage.name;
                    }), null);
                }
                break;
        }

        // Runs on whatever iconObj refers to when the switch ends: the sprite object, or the new
        // icon if the factory has already called back. Only the object and its direct children get
        // layer 12.
        foreach (Transform target in iconObj.transform)
        {
            target.gameObject.layer = 12;
        }
        iconObj.gameObject.layer = 12;
    }

    private void SetIconScale(Icon obj, float iconSize)
    {
        float scale = 1f;
        // Example: a size of 110 gives scale 1 for a KaijuIcon2 _M_ icon and about 1.72 for
        // PowerCoreIcon2; other names keep scale 1.
        var name = obj.name.Replace("(Clone)", string.Empty);
        if(name.StartsWith("KaijuIcon2"))
        {
            if (name.Contains("_L_"))
                scale = iconSize / 188f;
            else if (name.Contains("_M_"))
                scale = iconSize / 110f;
            else if (name.Contains("_S_"))
                scale = iconSize / 80f;
        }
        else if(name.StartsWith("PowerCoreIcon2"))
            scale = iconSize / 64f;
        else if (name.StartsWith("AwakeIcon2"))
            scale = iconSize / 128f;

        obj.SetScale(new Vector2(scale, scale));
    }

    public void ShowWithData (RewardGroupMaster groupMaster, List<RewardItemMaster> itemMasters)
	{	
		body.ResetPosition();

        rewardGroupMaster = groupMaster;
        rewardItemMasters = itemMasters;
        // Shows the group's Description in place of an item list, and takes the count from the
        // first entry without filtering by group.
        var itemMaster = itemMasters[0];
        titleLabel.text = groupMaster.RewardTitle;
        itemNumLabels[0].text = "×" + itemMaster.ItemNum;
        descriptionLabel.text = groupMaster.Description;

        DialogManager.ShowDialogAtName(DialogName, true, true);
    }
	
	public void ShowRewardDialog ()
	{
		body.ResetPosition();
		DialogManager.ShowDialogAtName(DialogName, true, true);
	}

	/// <summary>
	/// Raises the default event.
	/// </summary>
	public void OnClickDefault ()
	{
		descriptionLabel.text = string.Empty;
		body.ResetPosition();
		DialogManager.CloseDialogAtName(DialogName, true);
	}

	/// <summary>
	/// Close this instance.
	/// </summary>
	public override void Close ()
	{
		base.Close();
	}

	/// <summary>
	/// Sets the on ok touch.
	/// </summary>
	/// <param name="onOk">On ok.</param>
	public void SetOnOkTouch(System.Action onOk)
	{
		// A null callback becomes a no-op; EventDelegate.Set replaces earlier OK handlers and does
		// not add to them.
		onOk = onOk ?? (() => {});
		
		EventDelegate.Set(okButton.onClick, new EventDelegate(()=>{
			onOk();
		}));
	}
}
