/*
 * Drives the colosseum opponent-selection screen. It keeps a loading window up until the PvP
 * controller reports that the enemy list is built, and it allows a list refresh only with a G opal
 * balance of at least 5. It records the chosen opponent before moving to scene 2-12, which can
 * read it through SelectEnemyIcon.
 */
using UnityEngine;
using Ixvorio.GProject.Client.Messages;

//コロシアム一覧画面以外は、このシーン内シーンで使う
public class Scene2_11 : Scene
{
    // コントローラ
    public PvpController pvpController;

    GameObject m_selectEnemyIcon;


	// Use this for initialization
	public override void Start () {
	
	}
	
	// Update is called once per frame
	public override void Update () {

        // ローディング制御
        if (SceneManager.sceneController.IsLoading(5231))
        {
            // リストを生成したらローディングを閉じる
            if (pvpController.IsCreateEnemyList)
            {
                // Loading window 5231 is shown while IsCreateEnemyList is false and hidden once it
                // turns true, checked every frame.
                SceneManager.sceneController.DisableLoading(5231);
            }
        }
        else
        {
            // リスト生成完了以外ではローディングを出す
            if (!pvpController.IsCreateEnemyList)
            {
                SceneManager.sceneController.EnableLoading(5231, SceneController.Window.ShowType.TOP, false);
            }
        }
	}

    public override void Reset()
    {

    }

    // 勝負一覧更新追加
    public void OnClickUpdateList()
    {
        // Refreshing needs at least 5; with 4 or fewer, the dialog offers the shop scene instead.
        if (SceneManager.ComManager.User.UserStatus.GoldPoint >= 5)
        {
            pvpController.UpdateMatchingUserList();
        }
        else
        {
            SceneManager.sceneController.AllDisableLoading();

            DialogManager.ShowCommonDialog("Gオパールが不足しています", "Gオパールが足りないので実行できません。\nショップでGオパールを購入しますか？", delegate()
            {
                // ショップ画面へ
                SceneManager.sceneController.SetNextScene("6-50");

            }, null, null, true, "はい", "いいえ");
        }
    }


    // 勝負するユーザーを選んで画面切り替え
    public void OnClickEnemy()
    {
        // 選んだ相手の情報を保持
        string opponentUserId = UIButton.current.name;
        // Walks from the clicked button to its parent, finds the icon slot and takes its first
        // child, the kaiju icon, which is renamed to the opponent id for the next scene.
        m_selectEnemyIcon = UIButton.current.transform.parent.gameObject.FindDeep("icon", true).transform.GetChild(0).gameObject;      
        m_selectEnemyIcon.name = opponentUserId;

        // シーン変更
        SceneManager.sceneController.SetScene("2-12", false);
    }


    //-----------------------------

    public GameObject SelectEnemyIcon { get { return m_selectEnemyIcon; } }
}
