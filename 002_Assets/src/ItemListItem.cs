/*
 * Fills one item row from its master record and the user's holding, if any.
 */
using UnityEngine;
using Ixvorio.GProject.Client.Models;

public class ItemListItem : MonoBehaviour
{
	public UILabel nameLabel;
	public UISprite imageSprite;
	public UILabel numLabel;
	public UIButton useButton;

	public void Start()
	{
	}
	
	public void Update()
	{
	}

	public void Set(ItemMaster itemMaster, UserItemList userItem)
	{
		nameLabel.text	= itemMaster.Name;
		imageSprite.spriteName = itemMaster.ImageName;
		
		int num = userItem != null ? userItem.Num : 0;
		// Holding 2 of a maximum 10 shows 所持数:2/10 in bold; no holding shows 0.
		numLabel.text	= string.Format("[b]所持数:{0}/{1}[/b]", num, itemMaster.MaxItemNum);

		this.useButton.name			= itemMaster.ItemMasterId.ToString();
		// The button carries the item id and works only when the user holds at least one.
		this.useButton.isEnabled	= num > 0;
	}
}
