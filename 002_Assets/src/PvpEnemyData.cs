/*
 * Fills one opponent row of the PvP matching list from a matching result and manages the row's
 * kaiju icon. Set must run before UpdateIcon, because UpdateIcon reads the result that Set stores.
 * Set puts a loading placeholder under the icon parent, and UpdateIcon later destroys every child
 * there and builds the real icon in its place. The enter button is renamed to the opponent's user
 * id so a shared click handler can tell the rows apart.
 */
using UnityEngine;

public class PvpEnemyData : MonoBehaviour {

    public GameObject   iconParentObj;
    public UILabel      nameLabel;
    public UILabel      statusLabel;
    public UILabel      winLabel;
    public UIButton     enterButton;
    public GameObject   duelObj;
    public GameObject   unduelObj;

    // マッチング情報
    Ixvorio.GProject.Client.Messages.PvpMatchingUserResult matchingUserResult;


	// Use this for initialization
	public void Start () {
	
	}

	// Update is called once per frame
	public void Update () {
	}

    public void Set(Ixvorio.GProject.Client.Messages.PvpMatchingUserResult data, GameObject loadingObj)
    {
        // Kept for UpdateIcon, which builds the icon from this result's favorite kaiju data.
        this.matchingUserResult = data;
        nameLabel.text = string.Format("Lv.{0}　{1}", data.user.Level, data.user.Name);

        statusLabel.text = string.Format("総ステータス：{0}", data.PartyPoint);

        // 勝敗
        winLabel.text = string.Format("{0}勝/{1}敗"
                        , data.WinCount + data.DefenceWinCount
                        , data.LoseCount + data.DefenceLoseCount);


        // ローディング表示
        GameObject loadObj = (GameObject)Instantiate(loadingObj, new Vector3(0, 0, 0), Quaternion.identity);
        // Parented to the icon slot so that UpdateIcon's child cleanup removes it; scale and
        // position are reset after reparenting.
        loadObj.transform.parent = iconParentObj.transform;
        loadObj.transform.SetLocalScale(1, 1, 1);
        loadObj.transform.SetLocalPosition(0, 0, 0);

        // The button's name carries the user id, which is read back as the opponent id when the
        // row is clicked.
        this.enterButton.name = data.user.UserId.ToString();

        // デュエルボタンと再戦ボタンのどちらを表示するか
        bool isBattled = data.IsBattled;
        duelObj.SetActive(!isBattled);
        unduelObj.SetActive(isBattled);
    }


    // カイジュウアイコン
    public void UpdateIcon()
    {
        GameObject[] objs = iconParentObj.GetChildren(true);
        if (objs != null)
        {
            foreach (GameObject obj in objs)
            {
                if (obj != null)
                {
                    // Clears the loading placeholder and any earlier icon before the new one is
                    // made.
                    Destroy(obj);
                }
            }
        }
        SceneManager.sceneManager.IconFactory.CreateKaijuIcon(
                this.matchingUserResult.kaijuFavoriteData, iconParentObj,
                200, IconFactory.KAIJU_ICON_SIZE.MIDDLE,
                (icon) =>
                {
                    int ch = 1;
                    icon.SetPos(new Vector2(0, 0));
                    icon.SetScale(new Vector2(ch, ch));
                    BoxCollider boxCol = icon.GetComponent<BoxCollider>();
                    if (boxCol != null)
                    {
                        // The icon's own collider and button are turned off so that taps reach the
                        // parent's UIButton instead.
                        boxCol.enabled = false;
                    }

                    UIButton uiBtn = icon.GetComponent<UIButton>();
                    if (uiBtn != null)
                    {
                        uiBtn.enabled = false;
                    }

                    // タップ時に演出を動かす
                    var parentUiBtn = iconParentObj.GetComponent<UIButton>();
                    if (parentUiBtn != null)
                    {                       
                        // Points the parent button's tap effect at the icon's Objects/Main child.
                        parentUiBtn.tweenTarget = icon.transform.FindChild("Objects/Main").gameObject;
                    }
                },
                null
                );
    }
}
