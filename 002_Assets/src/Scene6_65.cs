/*
 * Scene whose Start resets the loading cache and then requests the enemy, kaiju and wave masters;
 * Awake and Update do nothing.
 */
using UnityEngine;

public class Scene6_65 : Scene
{
    public override void Awake()
    {
    }

    public override void Start()
    {
        Cache.ResetLoading();

        //マスタデータ取得
        SceneManager.sceneManager.Comon.LoadMaster<Ixvorio.GProject.Client.Models.EnemyMaster>("enemy_master");

        SceneManager.sceneManager.Comon.LoadMaster<Ixvorio.GProject.Client.Models.KaijuMaster>("kaiju_master");

        SceneManager.sceneManager.Comon.LoadMaster<Ixvorio.GProject.Client.Models.WaveMaster>("wave_master");

        Update();
    }

    // Update is called once per frame
    public override void Update()
    {
    }
}
