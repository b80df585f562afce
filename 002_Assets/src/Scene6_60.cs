/*
 * Scene whose Start plays the first navigation and opens the name input dialog when it finishes,
 * while requesting the kaiju level and destroy object masters.
 */
using UnityEngine;

public class Scene6_60 : Scene
{
    public Navigation[] naviScript;
    public NameInputController inputCtrl;
    public GameObject effectAndLogo;

    public override void Awake()
    {
    }

    public override void Start()
    {
        SetNavi();

        //各種マスタデータ取得
        SceneManager.sceneManager.Comon.LoadMaster<Ixvorio.GProject.Client.Models.KaijuLevelMaster>("kaiju_level_master");

        SceneManager.sceneManager.Comon.LoadMaster<Ixvorio.GProject.Client.Models.DestroyObjectMaster>("destroy_object_master");

    }

    private void SetNavi()
    {
        // The finish callback is set before StartNavi so it is already in place however soon the
        // navigation ends.
        naviScript[0].SetOnFinish(() =>
        {
            inputCtrl.ShowDialog();
        });

        naviScript[0].StartNavi();
    }

    // Update is called once per frame
    public override void Update()
    {
    }
}
