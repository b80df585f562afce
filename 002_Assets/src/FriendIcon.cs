/*
 * Shows one favorite-monster icon per row, creating each monster's icon once and keeping it keyed
 * by KaijuId for reuse when the row is refilled. Each call hides all cached icons and the
 * placeholder sprite. It then shows the cached icon, or asks the icon factory to build one at the
 * placeholder's position.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FriendIcon : MonoBehaviour
{
    public UISprite kaijuIcon;

    private Dictionary<long, GameObject> icons = new Dictionary<long, GameObject>();

    public void SelectKaijuIcon(Ixvorio.GProject.Client.Models.UserKaiju kaiju)
    {
        if (icons.Count > 0)
        {
            foreach (GameObject obj in icons.Values)
            {
                obj.SetActive(false);
            }
        }
        Vector3 iconPos = kaijuIcon.transform.localPosition;
        kaijuIcon.gameObject.SetActive(false);

        if (icons.Keys.Any(x => x == kaiju.KaijuId))
        {
            icons[kaiju.KaijuId].SetActive(true);
        }
        else
        {
            // The icon is built asynchronously and cached only in the callback. Tapping it changes
            // to scene "6-11", passing the monster owner's user id.
            SceneManager.sceneManager.IconFactory.CreateKaijuIcon(kaiju, kaijuIcon.transform.parent.gameObject, 115,
                IconFactory.KAIJU_ICON_SIZE.MIDDLE, icon =>
                {
                    icon.SetPos(iconPos);
                    icon.SetScale(new Vector2(1f, 1f));

                    SceneChangeButton changeButton = icon.gameObject.AddComponent<SceneChangeButton>();
                    if (changeButton != null)
                    {
                        changeButton.isChange = true;
                        changeButton.sceneName = "6-11";
                        changeButton.sceneChangeParam = kaiju.UserId.ToString();
                    }

                    icons[kaiju.KaijuId] = icon.gameObject;
                });
        }
    }
}
