/*
 * Once loading has finished, stops recording on the controller of a named object if one exists,
 * then switches to scene "2"; this repeats each Update.
 */
using UnityEngine;

// ゲーム終了スクリプト
public class Scene2_9 : Scene {
    // 初期化
    public override void Start() {

    }

    // 更新
    public override void Update() {
        if (SceneManager.sceneController.IsLoading()) {
            return;
        }

        var obj = GameObject.Find("KamcordPrefab");
        var kamcord = (obj != null) ? obj.GetComponent<KamcordController>() : null;
        if (kamcord != null)
        {
            kamcord.StopRecording();
        }

        // 画面遷移
        SceneManager.sceneController.SetScene("2");
    }
}
