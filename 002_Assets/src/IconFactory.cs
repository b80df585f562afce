/*
 * Builds NGUI icon GameObjects for kaiju, enemy, awakening-item and power-core data by
 * instantiating prefabs loaded asynchronously from Resources. Each public Create method picks a
 * prefab by size or type and starts a coroutine. That coroutine waits until the prefab's
 * ResourceRequest field is set, instantiates one or N copies, initializes each copy (data, depth,
 * parent, click handler), then hands the result to onFinish. The path list and the seven request
 * fields are shared state: a path is added to the list when its load starts, so each prefab is
 * requested at most once per component, and a field stays null until its load has finished. Awake
 * preloads six prefabs; the awake-item prefab is loaded on first use. Results arrive only through
 * callbacks, since every Create method returns void.
 */
using Ixvorio.GProject.Client.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// アイコン生成クラス
/// </summary>
public class IconFactory : MonoBehaviour
{
    /// <summary>
    /// Selects which kaiju prefab the Create methods use: SMALL uses the S prefab, MIDDLE the M
    /// prefab and LARGE the L prefab. A value cast from an integer outside these three matches no
    /// switch case, so nothing is instantiated and neither onFinish nor any other callback runs.
    /// </summary>
    public enum KAIJU_ICON_SIZE
    {
       SMALL,
       MIDDLE,
       LARGE 
    }

    /// <summary>
    /// Selects the power-core prefab: NORMAL maps to the N prefab, SYMPLE to the S prefab and
    /// CORE_ONRY to the plain power-core prefab. As with the kaiju sizes, an undefined value falls
    /// through every switch and produces no icon and no callback.
    /// </summary>
    public enum POWER_CORE_ICON_TYPE
    {
       SYMPLE,
       NORMAL,
       CORE_ONRY
    }

    /// <summary>
    /// Public size values: three for the large, middle and small kaiju icons, one for the awake
    /// icon and one for the power-core icon. They are exposed as constants so other code can refer
    /// to them by name.
    /// </summary>
    public const int KAIJU_ICON_SIZE_L = 188;
    public const int KAIJU_ICON_SIZE_M = 110;
    public const int KAIJU_ICON_SIZE_S = 80;
    public const int AWAKE_ICON_SIZE   = 128;
    public const int POWER_CORE_ICON_SIZE = 64;

    // アイコンファイルパス(カイジュウアイコン)
    const string FilePathKaijuIconL = "Prefabs/common/Icon/KaijuIcon2_L_Prefab";
    /// <summary>
    /// Paths are relative to a Resources folder and carry no file extension, as Resources.LoadAsync
    /// expects. Each path is also the key recorded in the path list. If two constants shared a
    /// value, the second prefab's load would look already started, its request field would never be
    /// set, and its instantiate coroutine would wait indefinitely.
    /// </summary>
    const string FilePathKaijuIconM = "Prefabs/common/Icon/KaijuIcon2_M_Prefab";
    const string FilePathKaijuIconS = "Prefabs/common/Icon/KaijuIcon2_S_Prefab";


    // アイコンファイルパス(エナジーアイコン)
    const string FilePathPowerCoreN = "Prefabs/common/Icon/PowerCoreIcon2_N_Prefab";
    /// <summary>
    /// The three power-core variants, each with its own request field. A single Create call uses
    /// exactly one of them, chosen by POWER_CORE_ICON_TYPE.
    /// </summary>
    const string FilePathPowerCoreS = "Prefabs/common/Icon/PowerCoreIcon2_S_Prefab";
    const string FilePathPowerCore = "Prefabs/common/Icon/PowerCoreIcon2_Prefab";

    // アイコンファイルパス(アビリティアイコン)
    const string FilePathAwakeIcon = "Prefabs/common/Icon/AwakeIcon2_Prefab";
	
    /// <summary>
    /// Records every prefab path whose load has been started, whether or not it has finished.
    /// Membership is tested with All(x =&gt; x != path), which is true for an empty list and for
    /// any path not yet present, so each check-then-add pair starts a given load once. Paths are
    /// never removed, so a load is not repeated for the lifetime of this component.
    /// </summary>
    private List<String> _pathLogList = new List<string>();

    // カイジュウアイコン処理用
    private ResourceRequest _kaijuLResourceRequest;
    /// <summary>
    /// Each request field is null until PrefabLoadAsync reports its load done, and then holds the
    /// finished request. The instantiate coroutines poll these fields every frame, so a non-null
    /// value is the only signal that the prefab's asset can be read. Each field is assigned only by
    /// the one load started for its path.
    /// </summary>
    private ResourceRequest _kaijuMResourceRequest;
    private ResourceRequest _kaijuSResourceRequest;
	

    // エナジーアイコン処理用
    private ResourceRequest _PowerCoreNResourceRequest;
    /// <summary>
    /// Power-core counterparts of the kaiju request fields, filled by the N, S and plain power-core
    /// loads respectively and polled by the matching InstantiatePowerCore coroutines.
    /// </summary>
    private ResourceRequest _PowerCoreSResourceRequest;
    private ResourceRequest _PowerCoreResourceRequest;
	
    // アビリティアイコン処理用
    private ResourceRequest _AwakeIconResourceRequest;

    /// <summary>
    /// 処理開始時に全部load
    /// </summary>
    public void Awake()
    {
        // Starts six of the seven prefab loads at once, so later Create calls usually find the
        // asset ready. The awake-item prefab is not included and is first requested inside
        // InstantiateAwakeIcon. LoadAllPrefab returns without waiting, because each load runs in
        // its own coroutine.
        LoadAllPrefab();
    }

    /// <summary>
    /// カイジュウアイコン生成（単体）
    /// </summary>
    /// <param name="userKaiju">ユーザーカイジュウ情報</param>
    /// <param name="parent">アイコン生成地</param>
    /// <param name="depth">Depth</param>
    /// <param name="size">アイコンサイズ</param>
    /// <param name="onFinish">アイコン生成後のコールバック</param>
    /// <param name="onClick">アイコンクリック時コールバック</param>
    public void CreateKaijuIcon(UserKaiju        userKaiju,
                                GameObject       parent, 
                                int              depth, 
                                KAIJU_ICON_SIZE  size, 
                                Action<KaijuIcon2> onFinish,
								Action           onClick = null)
    {
        // The three cases differ only in which instantiate coroutine runs. StartCoroutine runs the
        // coroutine up to its first yield before returning. So if the prefab is already loaded,
        // the single-icon coroutine never yields, and Init and onFinish run before CreateKaijuIcon
        // returns. Otherwise they run in a later frame.
        switch (size)
        {
            case KAIJU_ICON_SIZE.SMALL:
                StartCoroutine(InstantiateKaijuSIcon(icon =>
                {
                    // icon is null when GetComponent found no KaijuIcon2 on the new copy. In that
                    // case the copy stays at the scene root, Init is skipped, and onFinish is not
                    // called, so the caller hears nothing back.
                    if (icon == null)
                    {
                       return;
                    }

                    // Initialization runs before onFinish, so the caller receives an icon already
                    // bound to its data, depth and click handler. Parenting may still be in
                    // progress, because SetParent runs as a separate coroutine started inside
                    // InitKaijuIcon.
                    InitKaijuIcon(userKaiju, icon, parent, depth, onClick);
                    // onFinish is invoked without a null check, so callers must always supply it,
                    // even when they do not need the icon.
                    onFinish(icon);
                }));
                break;
            case KAIJU_ICON_SIZE.MIDDLE:
                StartCoroutine(InstantiateKaijuMIcon(icon =>
                {
                    if (icon == null)
                    {

                        return;
                    }

                    InitKaijuIcon(userKaiju, icon, parent, depth, onClick);
                    onFinish(icon);
                }));
                break;
            case KAIJU_ICON_SIZE.LARGE:
                StartCoroutine(InstantiateKaijuLIcon(icon =>
                {
                    if (icon == null)
                    {
                        return;
                    }

                    InitKaijuIcon(userKaiju, icon, parent, depth, onClick);
                    onFinish(icon);
                }));
                break;
        }
    }

    /// <summary>
    /// カイジュウアイコン生成（単体）
    /// </summary>
    /// <param name="kaijuMaster">カイジュウマスターズ</param>
    /// <param name="parent">アイコン生成地</param>
    /// <param name="depth">Depth</param>
    /// <param name="size">アイコンサイズ</param>
    /// <param name="onFinish">アイコン生成後のコールバック</param>
    /// <param name="onClick">アイコンクリック時コールバック</param>
    public void CreateKaijuIcon(KaijuMaster     kaijuMaster,
                                GameObject      parent,
                                int             depth,
                                KAIJU_ICON_SIZE size,
                                Action<KaijuIcon2> onFinish,
                                Action           onClick = null)
    {
        // Same flow as the UserKaiju overload. Only the InitKaijuIcon overload differs: it passes
        // the KaijuMaster to the icon's Init. Both overloads share the same three prefabs and
        // request fields.
        switch (size)
        {
            case KAIJU_ICON_SIZE.SMALL:
                StartCoroutine(InstantiateKaijuSIcon(icon =>
                {
                    if (icon == null)
                    {
                        return;
                    }

                    InitKaijuIcon(kaijuMaster, icon, parent, depth, onClick);
                    onFinish(icon);
                }));
                break;
            case KAIJU_ICON_SIZE.MIDDLE:
                StartCoroutine(InstantiateKaijuMIcon(icon =>
                {
                    if (icon == null)
                    {

                        return;
                    }

                    InitKaijuIcon(kaijuMaster, icon, parent, depth, onClick);
                    onFinish(icon);
                }));
                break;
            case KAIJU_ICON_SIZE.LARGE:
                StartCoroutine(InstantiateKaijuLIcon(icon =>
                {
                    if (icon == null)
                    {
                        return;
                    }

                    InitKaijuIcon(kaijuMaster, icon, parent, depth, onClick);
                    onFinish(icon);
                }));
                break;
        }
    }

    /// <summary>
    /// カイジュウアイコン生成（単体）
    /// </summary>
    /// <param name="enemyMaster">エネミーマスターズ</param>
    /// <param name="parent">アイコン生成地</param>
    /// <param name="depth">Depth</param>
    /// <param name="size">アイコンサイズ</param>
    /// <param name="onFinish">アイコン生成後のコールバック</param>
    /// <param name="onClick">アイコンクリック時コールバック</param>
    public void CreateKaijuIcon(EnemyMaster     enemyMaster,
                                GameObject      parent,
                                int             depth,
                                KAIJU_ICON_SIZE size,
                                Action<KaijuIcon2> onFinish,
                                Action           onClick = null)
    {
        // Enemy data is shown with the same KaijuIcon2 prefabs as player kaiju. The EnemyMaster
        // overload of InitKaijuIcon, and through it icon.Init, is the only difference from the
        // other single-icon kaiju overloads.
        switch (size)
        {
            case KAIJU_ICON_SIZE.SMALL:
                StartCoroutine(InstantiateKaijuSIcon(icon =>
                {
                    if (icon == null)
                    {
                        return;
                    }

                    InitKaijuIcon(enemyMaster, icon, parent, depth, onClick);
                    onFinish(icon);
                }));
                break;
            case KAIJU_ICON_SIZE.MIDDLE:
                StartCoroutine(InstantiateKaijuMIcon(icon =>
                {
                    if (icon == null)
                    {

                        return;
                    }

                    InitKaijuIcon(enemyMaster, icon, parent, depth, onClick);
                    onFinish(icon);
                }));
                break;
            case KAIJU_ICON_SIZE.LARGE:
                StartCoroutine(InstantiateKaijuLIcon(icon =>
                {
                    if (icon == null)
                    {
                        return;
                    }

                    InitKaijuIcon(enemyMaster, icon, parent, depth, onClick);
                    onFinish(icon);
                }));
                break;
        }
    }

    /// <summary>
    /// 封印ICON生成（単体）
    /// </summary>
    /// <param name="awakeItemMaster">封印アイテムマスターズ</param>
    /// <param name="parent">アイコン生成地</param>
    /// <param name="depth">Depth</param>
    /// <param name="onFinish">アイコン生成後のコールバック</param>
    /// <param name="onClick">アイコンクリック時コールバック</param>
    public void CreateAwakeIcon(AwakeItemMaster awakeItemMaster,
                                GameObject parent,
                                int depth,
                                Action<AwakeIcon2> onFinish,
                                Action onClick = null)
    {
        // Awake-item icons have a single prefab, so there is no switch. Awake does not preload
        // this prefab, so the first call here starts its load and waits for it. Later calls find
        // the path recorded and only wait on the shared request field.
        StartCoroutine(InstantiateAwakeIcon(icon =>
        {
            if (icon == null)
            {
                return;
            }
             
            // Same ordering as the kaiju path: data, then depth, then a parenting coroutine, then
            // the optional click handler. All of this finishes before the caller's onFinish sees
            // the icon.
            InitAwakeIcon(awakeItemMaster, icon, parent, depth, onClick);
            onFinish(icon);
        }));
    }

    /// <summary>
    /// エナジーコア生成（単体）
    /// </summary>
    /// <param name="powerCoreMaster">エナジーコアマスター</param>
    /// <param name="parent">アイコン生成地</param>
    /// <param name="depth">Depth</param>
    /// <param name="type">生成エナジータイプ</param>
    /// <param name="onFinish">アイコン生成後のコールバック</param>
    /// <param name="onClick">アイコンクリック時コールバック</param>
    public void CreatePowerCoreIcon(PowerCoreMaster powerCoreMaster,
                                    GameObject      parent,
                                    int             depth,
                                    POWER_CORE_ICON_TYPE type,
                                    Action<PowerCoreIcon2> onFinish,
                                    Action       onClick = null)
    {
        // Each power-core type uses its own prefab and request field, but the initialization
        // afterwards is identical. Only the look of the instantiated prefab varies with the type.
        switch (type)
        {
            case POWER_CORE_ICON_TYPE.NORMAL:
                StartCoroutine(InstantiatePowerCoreNIcon(icon =>
                {
                    if (icon == null)
                    {
                        return;
                    }

                    InitPowerCoreIcon(powerCoreMaster, icon, parent, depth, onClick);
                    onFinish(icon);
                }));
                break;
            case POWER_CORE_ICON_TYPE.SYMPLE:
                StartCoroutine(InstantiatePowerCoreSIcon(icon =>
                {
                    if (icon == null)
                    {
                        return;
                    }

                    InitPowerCoreIcon(powerCoreMaster, icon, parent, depth, onClick);
                    onFinish(icon);
                }));
                break;
            case POWER_CORE_ICON_TYPE.CORE_ONRY:
                StartCoroutine(InstantiatePowerCoreIcon(icon =>
                {
                    if (icon == null)
                    {
                        return;
                    }

                    InitPowerCoreIcon(powerCoreMaster, icon, parent, depth, onClick);
                    onFinish(icon);
                }));
                break;
        }  
    }

    /// <summary>
    /// カイジュウアイコン生成（複数）
    /// </summary>
    /// <param name="userKaiju">ユーザーカイジュウたち</param>
    /// <param name="parent">アイコン生成地</param>
    /// <param name="depth">Depth</param>
    /// <param name="size">アイコンサイズ</param>
    /// <param name="onFinish">アイコン生成後のコールバック</param>
    /// <param name="onClick">アイコンクリック時コールバック</param>
    public void CreateKaijuIcon(ICollection<UserKaiju> userKaiju,
                                GameObject             parent,
                                int                    depth,
                                KAIJU_ICON_SIZE        size,
                                Action<ICollection<KaijuIcon2>> onFinish,
								Action                 onClick = null)
    {
        // Multiple-icon form. Count is read now to decide how many copies to make, while the
        // collection's contents are read later inside InitKaijuIcons. The collection therefore
        // should not change while the coroutine runs, or the index pairing no longer matches. An
        // empty collection yields an empty list, which the Any() check turns into an early return,
        // so onFinish is not called for zero items.
        switch(size)
        {
            case KAIJU_ICON_SIZE.SMALL:
                StartCoroutine(InstantiateKaijuSIcon(userKaiju.Count, icons =>
                {
                    // Only emptiness is tested here. A list in which some copies lacked a
                    // KaijuIcon2 component, so that GetComponent gave null entries, still passes
                    // Any() and goes on to initialization.
                    if (icons == null || !icons.Any())
                    {
                        return;
                    }

                    // Every icon in this overload is placed under the same parent GameObject and
                    // receives the same depth and the same onClick action.
                    InitKaijuIcons(userKaiju, icons, parent, depth, onClick);
                    onFinish(icons);
                }));
                break;
            case KAIJU_ICON_SIZE.MIDDLE:
                StartCoroutine(InstantiateKaijuMIcon(userKaiju.Count, icons =>
                {
                    if (icons == null || !icons.Any())
                    {

                        return;
                    }

                    InitKaijuIcons(userKaiju, icons, parent, depth, onClick);
                    // onFinish gets the same ICollection built by the instantiate coroutine, in
                    // creation order, which matches the order of the userKaiju collection.
                    onFinish(icons);
                }));
                break;
            case KAIJU_ICON_SIZE.LARGE:
                StartCoroutine(InstantiateKaijuLIcon(userKaiju.Count, icons =>
                {
                    if (icons == null || !icons.Any())
                    {
                        return;
                    }

                    InitKaijuIcons(userKaiju, icons, parent, depth, onClick);
                    onFinish(icons);
                }));
                break;
        }
    }

    /// <summary>
    /// カイジュウアイコン生成（複数）
    /// </summary>
    /// <param name="userKaiju">ユーザーカイジュウたち</param>
    /// <param name="parent">アイコン生成地</param>
    /// <param name="depth">Depth</param>
    /// <param name="size">アイコンサイズ</param>
    /// <param name="onFinish">アイコン生成後のコールバック</param>
    /// <param name="onClick">アイコンクリック時コールバック</param>
    public void CreateKaijuIcon(ICollection<UserKaiju> userKaiju,
                                ICollection<GameObject>       parent,
                                int                    depth,
                                KAIJU_ICON_SIZE        size,
                                Action<ICollection<KaijuIcon2>> onFinish,
								Action                 onClick = null)
    {
        // Parent-list form: icon i goes under parent i. parent must therefore hold at least as
        // many entries as userKaiju; any extra parents are ignored. The parent collection is also
        // read only when initialization runs, after all copies exist.
        switch(size)
        {
            case KAIJU_ICON_SIZE.SMALL:
                StartCoroutine(InstantiateKaijuSIcon(userKaiju.Count, icons =>
                {
                    if (icons == null || !icons.Any())
                    {
                        return;
                    }

                    // Resolves to the InitKaijuIcons overload that takes a parent collection,
                    // which indexes parents and data by the same position.
                    InitKaijuIcons(userKaiju, icons, parent, depth, onClick);
                    onFinish(icons);
                }));
                break;
            case KAIJU_ICON_SIZE.MIDDLE:
                StartCoroutine(InstantiateKaijuMIcon(userKaiju.Count, icons =>
                {
                    if (icons == null || !icons.Any())
                    {

                        return;
                    }

                    InitKaijuIcons(userKaiju, icons, parent, depth, onClick);
                    onFinish(icons);
                }));
                break;
            case KAIJU_ICON_SIZE.LARGE:
                StartCoroutine(InstantiateKaijuLIcon(userKaiju.Count, icons =>
                {
                    if (icons == null || !icons.Any())
                    {
                        return;
                    }

                    InitKaijuIcons(userKaiju, icons, parent, depth, onClick);
                    onFinish(icons);
                }));
                break;
        }        
    }
    /// <summary>
    /// カイジュウアイコン生成（複数）
    /// </summary>
    /// <param name="kaijuMasters">カイジュウマスターたち</param>
    /// <param name="parent">アイコン生成地</param>
    /// <param name="depth">Depth</param>
    /// <param name="size">アイコンサイズ</param>
    /// <param name="onFinish">アイコン生成後のコールバック</param>
    /// <param name="onClick">アイコンクリック時コールバック</param>
    public void CreateKaijuIcon(ICollection<KaijuMaster> kaijuMasters,
                                GameObject              parent,
                                int                     depth,
                                KAIJU_ICON_SIZE         size,
                                Action<ICollection<KaijuIcon2>> onFinish,
                                Action                  onClick = null)
    {
        // KaijuMaster batch with one shared parent. As with the UserKaiju batch, the number of
        // copies comes from kaijuMasters.Count, and each copy is later paired with the master at
        // the same index.
        switch (size)
        {
            case KAIJU_ICON_SIZE.SMALL:
                StartCoroutine(InstantiateKaijuSIcon(kaijuMasters.Count, icons =>
                {
                    if (icons == null || !icons.Any())
                    {
                        return;
                    }

                    InitKaijuIcons(kaijuMasters, icons, parent, depth, onClick);
                    onFinish(icons);
                }));
                break;
            case KAIJU_ICON_SIZE.MIDDLE:
                StartCoroutine(InstantiateKaijuMIcon(kaijuMasters.Count, icons =>
                {
                    if (icons == null || !icons.Any())
                    {

                        return;
                    }

                    InitKaijuIcons(kaijuMasters, icons, parent, depth, onClick);
                    onFinish(icons);
                }));
                break;
            case KAIJU_ICON_SIZE.LARGE:
                StartCoroutine(InstantiateKaijuLIcon(kaijuMasters.Count, icons =>
                {
                    if (icons == null || !icons.Any())
                    {
                        return;
                    }

                    InitKaijuIcons(kaijuMasters, icons, parent, depth, onClick);
                    onFinish(icons);
                }));
                break;
        }        
    }

    /// <summary>
    /// カイジュウアイコン生成（複数）
    /// </summary>
    /// <param name="kaijuMasters">カイジュウマスターたち</param>
    /// <param name="parent">アイコン生成地</param>
    /// <param name="depth">Depth</param>
    /// <param name="size">アイコンサイズ</param>
    /// <param name="onFinish">アイコン生成後のコールバック</param>
    /// <param name="onClick">アイコンクリック時コールバック</param>
    public void CreateKaijuIcon(ICollection<KaijuMaster> kaijuMasters,
                                ICollection<GameObject>  parent,
                                int                     depth,
                                KAIJU_ICON_SIZE         size,
                                Action<ICollection<KaijuIcon2>> onFinish,
                                Action                  onClick = null)
    {
        // KaijuMaster batch with per-icon parents. Both kaijuMasters and parent are snapshotted to
        // lists during initialization, and position i of each is used for icon i.
        switch (size)
        {
            case KAIJU_ICON_SIZE.SMALL:
                StartCoroutine(InstantiateKaijuSIcon(kaijuMasters.Count, icons =>
                {
                    if (icons == null || !icons.Any())
                    {
                        return;
                    }

                    InitKaijuIcons(kaijuMasters, icons, parent, depth, onClick);
                    onFinish(icons);
                }));
                break;
            case KAIJU_ICON_SIZE.MIDDLE:
                StartCoroutine(InstantiateKaijuMIcon(kaijuMasters.Count, icons =>
                {
                    if (icons == null || !icons.Any())
                    {

                        return;
                    }

                    InitKaijuIcons(kaijuMasters, icons, parent, depth, onClick);
                    onFinish(icons);
                }));
                break;
            case KAIJU_ICON_SIZE.LARGE:
                StartCoroutine(InstantiateKaijuLIcon(kaijuMasters.Count, icons =>
                {
                    if (icons == null || !icons.Any())
                    {
                        return;
                    }

                    InitKaijuIcons(kaijuMasters, icons, parent, depth, onClick);
                    onFinish(icons);
                }));
                break;
        }        
    }

    /// <summary>
    /// カイジュウアイコン生成（複数）
    /// </summary>
    /// <param name="enemyMaster">エネミーマスターたち</param>
    /// <param name="parent">アイコン生成地</param>
    /// <param name="depth">Depth</param>
    /// <param name="size">アイコンサイズ</param>
    /// <param name="onFinish">アイコン生成後のコールバック</param>
    /// <param name="onClick">アイコンクリック時コールバック</param>
    public void CreateKaijuIcon(ICollection<EnemyMaster> enemyMaster,
                                GameObject parent,
                                int depth,
                                KAIJU_ICON_SIZE        size,
                                Action<ICollection<KaijuIcon2>> onFinish,
                                Action                 onClick = null)
    {
        // EnemyMaster batch with one shared parent. It uses the same kaiju prefabs as the
        // player-kaiju batches, and the EnemyMaster form of icon.Init supplies the displayed data.
        switch (size)
        {
            case KAIJU_ICON_SIZE.SMALL:
                StartCoroutine(InstantiateKaijuSIcon(enemyMaster.Count, icons =>
                {
                    if (icons == null || !icons.Any())
                    {
                        return;
                    }

                    InitKaijuIcons(enemyMaster, icons, parent, depth, onClick);
                    onFinish(icons);
                }));
                break;
            case KAIJU_ICON_SIZE.MIDDLE:
                StartCoroutine(InstantiateKaijuMIcon(enemyMaster.Count, icons =>
                {
                    if (icons == null || !icons.Any())
                    {

                        return;
                    }

                    InitKaijuIcons(enemyMaster, icons, parent, depth, onClick);
                    onFinish(icons);
                }));
                break;
            case KAIJU_ICON_SIZE.LARGE:
                StartCoroutine(InstantiateKaijuLIcon(enemyMaster.Count, icons =>
                {
                    if (icons == null || !icons.Any())
                    {
                        return;
                    }

                    InitKaijuIcons(enemyMaster, icons, parent, depth, onClick);
                    onFinish(icons);
                }));
                break;
        }        
    }

    /// <summary>
    /// カイジュウアイコン生成（複数）
    /// </summary>
    /// <param name="enemyMaster">エネミーマスターたち</param>
    /// <param name="parent">アイコン生成地</param>
    /// <param name="depth">Depth</param>
    /// <param name="size">アイコンサイズ</param>
    /// <param name="onFinish">アイコン生成後のコールバック</param>
    /// <param name="onClick">アイコンクリック時コールバック</param>
    public void CreateKaijuIcon(ICollection<EnemyMaster> enemyMaster,
                                ICollection<GameObject> parent,
                                int depth,
                                KAIJU_ICON_SIZE size,
                                Action<ICollection<KaijuIcon2>> onFinish,
                                Action onClick = null)
    {
        // EnemyMaster batch with a parent per icon. parent needs at least enemyMaster.Count
        // entries, because the initializer reads pt[index] for every created icon.
        switch (size)
        {
            case KAIJU_ICON_SIZE.SMALL:
                StartCoroutine(InstantiateKaijuSIcon(enemyMaster.Count, icons =>
                {
                    if (icons == null || !icons.Any())
                    {
                        return;
                    }

                    InitKaijuIcons(enemyMaster, icons, parent, depth, onClick);
                    onFinish(icons);
                }));
                break;
            case KAIJU_ICON_SIZE.MIDDLE:
                StartCoroutine(InstantiateKaijuMIcon(enemyMaster.Count, icons =>
                {
                    if (icons == null || !icons.Any())
                    {

                        return;
                    }

                    InitKaijuIcons(enemyMaster, icons, parent, depth, onClick);
                    onFinish(icons);
                }));
                break;
            case KAIJU_ICON_SIZE.LARGE:
                StartCoroutine(InstantiateKaijuLIcon(enemyMaster.Count, icons =>
                {
                    if (icons == null || !icons.Any())
                    {
                        return;
                    }

                    InitKaijuIcons(enemyMaster, icons, parent, depth, onClick);
                    onFinish(icons);
                }));
                break;
        }
    }

    /// <summary>
    /// 封印アイテムアイコン生成（リスト）
    /// </summary>
    /// <param name="awakeItemMaster">封印アイテムマスターたち</param>
    /// <param name="parent">アイコン生成地</param>
    /// <param name="depth">Depth</param>
    /// <param name="onFinish">アイコン生成後のコールバック</param>
    /// <param name="onClick">アイコンクリック時コールバック</param>
    public void CreateAwakeIcon(ICollection<AwakeItemMaster> awakeItemMaster,
                                GameObject parent,
                                int depth,
                                Action<ICollection<AwakeIcon2>> onFinish,
                                Action onClick = null)
    {
       // Awake-item batch with one parent. Like the single form, it may start the awake prefab
       // load on first use. Copies are then created one per frame before being initialized
       // together.
       StartCoroutine(InstantiateAwakeIcon(awakeItemMaster.Count, icons =>
       {
           if (icons == null || !icons.Any())
           {
               return;
           }

           InitAwakeIcons(awakeItemMaster, icons, parent, depth, onClick);       
           onFinish(icons);
       }));
    }

    /// <summary>
    /// 封印アイテムアイコン生成（リスト）
    /// </summary>
    /// <param name="awakeItemMaster">封印アイテムマスターたち</param>
    /// <param name="parent">アイコン生成地</param>
    /// <param name="depth">Depth</param>
    /// <param name="onFinish">アイコン生成後のコールバック</param>
    /// <param name="onClick">アイコンクリック時コールバック</param>
    public void CreateAwakeIcon(ICollection<AwakeItemMaster> awakeItemMaster,
                                ICollection<GameObject> parent,
                                int depth,
                                Action<ICollection<AwakeIcon2>> onFinish,
                                Action onClick = null)
    {
       // Awake-item batch with a parent per icon. The i-th awake item, its icon and the i-th
       // parent are matched by position.
       StartCoroutine(InstantiateAwakeIcon(awakeItemMaster.Count, icons =>
       {
           if (icons == null || !icons.Any())
           {
               return;
           }

           InitAwakeIcons(awakeItemMaster, icons, parent, depth, onClick);       
           onFinish(icons);
       }));
    }

    /// <summary>
    /// エナジーコア生成（リスト）
    /// </summary>
    /// <param name="powerCoreMaster">エナジーコアマスターリスト</param>
    /// <param name="parent">アイコン生成地</param>
    /// <param name="depth">Depth</param>
    /// <param name="type">生成エナジータイプ</param>
    /// <param name="onFinish">アイコン生成後のコールバック</param>
    /// <param name="onClick">アイコンクリック時コールバック</param>
    public void CreatePowerCoreIcon(ICollection<PowerCoreMaster> powerCoreMaster,
                                    GameObject                   parent,
                                    int                          depth,
                                    POWER_CORE_ICON_TYPE         type,
                                    Action<ICollection<PowerCoreIcon2>> onFinish,
                                    Action         onClick = null)
    {
        // The type is chosen once for the whole batch, so every icon from one call uses the same
        // power-core variant. Mixing variants requires separate calls.
        switch (type)
        {
            case POWER_CORE_ICON_TYPE.NORMAL:
                StartCoroutine(InstantiatePowerCoreNIcon(powerCoreMaster.Count, icons =>
                {
                    if (icons == null || !icons.Any())
                    {
                        return;
                    }

                    InitPowerCoreIcons(powerCoreMaster, icons, parent, depth, onClick);
                    onFinish(icons);
                }));
                break;
            case POWER_CORE_ICON_TYPE.SYMPLE:
                StartCoroutine(InstantiatePowerCoreSIcon(powerCoreMaster.Count, icons =>
                {
                    if (icons == null || !icons.Any())
                    {
                        return;
                    }

                    InitPowerCoreIcons(powerCoreMaster, icons, parent, depth, onClick);
                    onFinish(icons);
                }));
                break;
            case POWER_CORE_ICON_TYPE.CORE_ONRY:
                StartCoroutine(InstantiatePowerCoreIcon(powerCoreMaster.Count, icons =>
                {
                    if (icons == null || !icons.Any())
                    {
                        return;
                    }

                    InitPowerCoreIcons(powerCoreMaster, icons, parent, depth, onClick);
                    onFinish(icons);
                }));
                break;
        }  
    }

    /// <summary>
    /// エナジーコア生成（リスト）
    /// </summary>
    /// <param name="powerCoreMaster">エナジーコアマスターリスト</param>
    /// <param name="parent">アイコン生成地</param>
    /// <param name="depth">Depth</param>
    /// <param name="type">生成エナジータイプ</param>
    /// <param name="onFinish">アイコン生成後のコールバック</param>
    /// <param name="onClick">アイコンクリック時コールバック</param>
    public void CreatePowerCoreIcon(ICollection<PowerCoreMaster> powerCoreMaster,
                                    ICollection<GameObject>      parent,
                                    int                          depth,
                                    POWER_CORE_ICON_TYPE         type,
                                    Action<ICollection<PowerCoreIcon2>> onFinish,
                                    Action         onClick = null)
    {
        // Power-core batch with per-icon parents. The parent list and the master list are read by
        // the same index, so they must line up item for item.
        switch (type)
        {
            case POWER_CORE_ICON_TYPE.NORMAL:
                StartCoroutine(InstantiatePowerCoreNIcon(powerCoreMaster.Count, icons =>
                {
                    if (icons == null || !icons.Any())
                    {
                        return;
                    }

                    InitPowerCoreIcons(powerCoreMaster, icons, parent, depth, onClick);
                    onFinish(icons);
                }));
                break;
            case POWER_CORE_ICON_TYPE.SYMPLE:
                StartCoroutine(InstantiatePowerCoreSIcon(powerCoreMaster.Count, icons =>
                {
                    if (icons == null || !icons.Any())
                    {
                        return;
                    }

                    InitPowerCoreIcons(powerCoreMaster, icons, parent, depth, onClick);
                    onFinish(icons);
                }));
                break;
            case POWER_CORE_ICON_TYPE.CORE_ONRY:
                StartCoroutine(InstantiatePowerCoreIcon(powerCoreMaster.Count, icons =>
                {
                    if (icons == null || !icons.Any())
                    {
                        return;
                    }

                    InitPowerCoreIcons(powerCoreMaster, icons, parent, depth, onClick);
                    onFinish(icons);
                }));
                break;
        }  
    }

    #region イニシャライズ（単体）

    private void InitKaijuIcon(UserKaiju       userKaiju, 
                               KaijuIcon2       icon, 
                               GameObject      parent, 
                               int             depth,
							   Action          onClick = null)
    {
        // Init, SetDepth and SetParent are called in this order for every icon kind in this class.
        // The click handler is attached last, only when one was given.
        icon.Init(userKaiju);
        icon.SetDepth(depth);
        // SetParent is an iterator run as a coroutine on this factory, not on the icon. As with
        // any Unity coroutine, it stops if the factory's GameObject is disabled or destroyed
        // before it completes.
        StartCoroutine(icon.SetParent(parent));

		// Without onClick, the button keeps whatever click handlers the prefab already had. With
		// one, EventDelegate.Set replaces the button's onClick list with this single callback.
		if (onClick == null)
		{
			return;
		}

		// GetComponent looks only on the icon's own GameObject, so the UIButton must sit on the
		// prefab root rather than on a child.
		var uiButton = icon.GetComponent<UIButton>();
		// The lambda adapts the Action to NGUI's parameterless callback type. It captures the
		// onClick parameter, so each click invokes the action given to this call.
		EventDelegate.Set(uiButton.onClick, () => onClick());
    }

    private void InitKaijuIcon(KaijuMaster kaijuMaster,
                               KaijuIcon2 icon,
                               GameObject parent,
                               int depth,
                               Action onClick = null)
    {
        // KaijuMaster counterpart of the UserKaiju initializer. Only the Init overload differs;
        // depth, parent and click wiring are the same.
        icon.Init(kaijuMaster);
        icon.SetDepth(depth);
        StartCoroutine(icon.SetParent(parent));

        if (onClick == null)
        {
            return;
        }

        var uiButton = icon.GetComponent<UIButton>();
        EventDelegate.Set(uiButton.onClick, () => onClick());
    }

    private void InitKaijuIcon(EnemyMaster enemyMaster,
                               KaijuIcon2 icon,
                               GameObject parent,
                               int depth,
                               Action onClick = null)
    {
        // EnemyMaster counterpart; it binds enemy data to the same KaijuIcon2 component type.
        icon.Init(enemyMaster);
        icon.SetDepth(depth);
        StartCoroutine(icon.SetParent(parent));

        if (onClick == null)
        {
            return;
        }

        var uiButton = icon.GetComponent<UIButton>();
        EventDelegate.Set(uiButton.onClick, () => onClick());
    }

    /// <summary>
    /// イニシャライズ 封印アイテム(単体)
    /// </summary>
    /// <param name="awakeItemMaster">封印アイテムマスター</param>
    /// <param name="icon">アイコン描画object</param>
    /// <param name="parent">アイコン位置GameObject</param>
    /// <param name="depth">Depth</param>
    /// <param name="onClick">アイコンクリック時コールバック</param>
    private void InitAwakeIcon(AwakeItemMaster awakeItemMaster,
                               AwakeIcon2       icon,
                               GameObject      parent,
                               int             depth,
                               Action          onClick = null)
    {
        // The awake icon is initialized from its AwakeItemMaster. Depth, parenting and click
        // wiring then follow the same steps as the kaiju icons.
        icon.Init(awakeItemMaster);
        icon.SetDepth(depth);
        StartCoroutine(icon.SetParent(parent));
		
        if (onClick == null)
        {
            return;
        }
        
        var uiButton = icon.GetComponent<UIButton>();
        EventDelegate.Set(uiButton.onClick, () => onClick());
    }

    /// <summary>
    /// イニシャライズ エナジーコア(単体)
    /// </summary>
    /// <param name="powerCoreMaster">エナジーコアマスター</param>
    /// <param name="icon">アイコン描画object</param>
    /// <param name="parent">アイコン位置GameObject</param>
    /// <param name="depth">Depth</param>
    /// <param name="onClick">アイコンクリック時コールバック</param>
    private void InitPowerCoreIcon(PowerCoreMaster powerCoreMaster,
                                   PowerCoreIcon2   icon,
                                   GameObject      parent,
                                   int             depth,
                                   Action          onClick = null)
    {
        // The power-core icon takes its PowerCoreMaster. The icon type chosen by the caller has
        // already decided which prefab was instantiated, so it is not needed here.
        icon.Init(powerCoreMaster);
        icon.SetDepth(depth);
        StartCoroutine(icon.SetParent(parent));
		
        if (onClick == null)
        {
            return;
        }
        
        var uiButton = icon.GetComponent<UIButton>();
        // As elsewhere, Set replaces the button's existing onClick delegates rather than adding to
        // them.
        EventDelegate.Set(uiButton.onClick, () => onClick());
    }

    #endregion

    #region イニシャライズ（複数 : 1:1関係）

    private void InitKaijuIcons(ICollection<UserKaiju> userKaiju, 
                                ICollection<KaijuIcon2> icons, 
                                GameObject             parent, 
                                int                    depth,
                                Action                 onClick = null)
    {
        // ToList snapshots the data in enumeration order so it can be indexed. Icons come from the
        // instantiate coroutine in creation order, so icon i gets item i. For example, kaiju A, B
        // and C yield icons 0, 1 and 2 bound to A, B and C.
        var kIcons = userKaiju.ToList();
        var index = 0;
        foreach (var icon in icons)
        {
            icon.Init(kIcons[index]);
            icon.SetDepth(depth);
            StartCoroutine(icon.SetParent(parent));
            // index is advanced before the onClick check, so the continue taken when no handler is
            // given still moves on to the next data item.
            index++;

            if (onClick == null)
            {
                continue;
            }

            var uiButton = icon.GetComponent<UIButton>();
            // Each icon gets its own delegate, but all of them wrap the same onClick. A click on
            // any icon therefore runs the same action, with nothing passed to say which icon was
            // pressed.
            EventDelegate.Set(uiButton.onClick, () => onClick());
        }
    }

    private void InitKaijuIcons(ICollection<UserKaiju> userKaiju,
                                ICollection<KaijuIcon2> icons,
                                ICollection<GameObject> parent,
                                int depth,
                                Action onClick = null)
    {
        // Both collections are snapshotted. With three kaiju and two parents, icons 0 and 1 are
        // placed, but reading pt[2] throws ArgumentOutOfRangeException for icon 2 after its Init
        // and SetDepth have run. The rest of the loop and the caller's onFinish are then skipped.
        var kIcons = userKaiju.ToList();
        var pt = parent.ToList();
        var index = 0;
        foreach (var icon in icons)
        {
            icon.Init(kIcons[index]);
            icon.SetDepth(depth);
            // Parent and data share one index, so the parent collection's enumeration order
            // decides where each kaiju is placed.
            StartCoroutine(icon.SetParent(pt[index]));
            index++;

            if (onClick == null)
            {
                continue;
            }

            var uiButton = icon.GetComponent<UIButton>();
            EventDelegate.Set(uiButton.onClick, () => onClick());
        }
    }

    private void InitKaijuIcons(ICollection<KaijuMaster> kaijuMasters,
                                ICollection<KaijuIcon2>  icons,
                                GameObject              parent,
                                int                     depth,
                                Action                  onClick = null)
    {
        // KaijuMaster list paired with icons by position, all under one shared parent.
        var kIcons = kaijuMasters.ToList();
        var index = 0;
        foreach (var icon in icons)
        {
            icon.Init(kIcons[index]);
            icon.SetDepth(depth);
            StartCoroutine(icon.SetParent(parent));
            index++;

            if (onClick == null)
            {
                continue;
            }

            var uiButton = icon.GetComponent<UIButton>();
            EventDelegate.Set(uiButton.onClick, () => onClick());
        }
    }

    /// <summary>
    /// Parents are snapshotted before the masters here, which changes nothing, since both are plain
    /// lists indexed by the same counter.
    /// </summary>
    private void InitKaijuIcons(ICollection<KaijuMaster> kaijuMasters,
                                ICollection<KaijuIcon2> icons,
                                ICollection<GameObject> parent,
                                int depth,
                                Action onClick = null)
    {
        var pt = parent.ToList();
        var kIcons = kaijuMasters.ToList();
        var index = 0;
        foreach (var icon in icons)
        {
            icon.Init(kIcons[index]);
            icon.SetDepth(depth);
            StartCoroutine(icon.SetParent(pt[index]));
            index++;

            if (onClick == null)
            {
                continue;
            }

            var uiButton = icon.GetComponent<UIButton>();
            EventDelegate.Set(uiButton.onClick, () => onClick());
        }
    }

    private void InitKaijuIcons(ICollection<EnemyMaster> enemyMasters,
                                ICollection<KaijuIcon2>  icons,
                                GameObject              parent,
                                int                     depth,
                                Action                  onClick = null)
    {
        // EnemyMaster list paired with icons by position under a single parent.
        var kIcons = enemyMasters.ToList();
        var index = 0;
        foreach (var icon in icons)
        {
            icon.Init(kIcons[index]);
            icon.SetDepth(depth);
            StartCoroutine(icon.SetParent(parent));
            index++;

            if (onClick == null)
            {
                continue;
            }

            var uiButton = icon.GetComponent<UIButton>();
            EventDelegate.Set(uiButton.onClick, () => onClick());
        }
    }

    private void InitKaijuIcons(ICollection<EnemyMaster> enemyMasters,
                                ICollection<KaijuIcon2> icons,
                                ICollection<GameObject> parent,
                                int depth,
                                Action onClick = null)
    {
        var pt = parent.ToList();
        // Same pairing rule as the other parent-list initializers: position i of the enemies,
        // icons and parents form one icon.
        var kIcons = enemyMasters.ToList();
        var index = 0;
        foreach (var icon in icons)
        {
            icon.Init(kIcons[index]);
            icon.SetDepth(depth);
            StartCoroutine(icon.SetParent(pt[index]));
            index++;

            if (onClick == null)
            {
                continue;
            }

            var uiButton = icon.GetComponent<UIButton>();
            EventDelegate.Set(uiButton.onClick, () => onClick());
        }
    }
    /// <summary>
    /// イニシャライズ 封印アイテム(複数)位置1:1関係
    /// </summary>
    /// <param name="awakeItemMasters">封印アイテムマスターたち</param>
    /// <param name="icons">アイコン描画object</param>
    /// <param name="parent">アイコン位置GameObject</param>
    /// <param name="depth">Depth</param>
    /// <param name="onClick">アイコンクリック時コールバック</param>
    private void InitAwakeIcons(ICollection<AwakeItemMaster> awakeItemMasters,
                                ICollection<AwakeIcon2> icons,
                                GameObject              parent,
                                int                     depth,
                                Action                  onClick = null)
    {
        // Snapshot of the awake-item masters, indexed in step with the icons created for the same
        // count.
        var pt     = awakeItemMasters.ToList();
        var index = 0;
        foreach (var icon in icons)
        {
            // Awake icon i is bound to awake item i, with the index kept in step in the same way
            // as the kaiju initializers.
            icon.Init(pt[index]);
            icon.SetDepth(depth);
            StartCoroutine(icon.SetParent(parent));
            index++;
			
            if (onClick == null)
            {
                continue;
            }
			
            var uiButton = icon.GetComponent<UIButton>();
            EventDelegate.Set(uiButton.onClick, () => onClick());
        }
    }

    /// <summary>
    /// イニシャライズ 封印アイテム(複数)位置リスト
    /// </summary>
    /// <param name="awakeItemMasters">封印アイテムマスターたち</param>
    /// <param name="icons">アイコン描画object</param>
    /// <param name="parent">アイコン位置GameObject</param>
    /// <param name="depth">Depth</param>
    /// <param name="onClick">アイコンクリック時コールバック</param>
    private void InitAwakeIcons(ICollection<AwakeItemMaster> awakeItemMasters,
                                ICollection<AwakeIcon2> icons,
                                ICollection<GameObject> parent,
                                int depth,
                                Action onClick = null)
    {
        var pt     = awakeItemMasters.ToList();
        // The parent list is read with the same index as the masters, so it needs at least as many
        // entries as there are awake items.
        var pr     = parent.ToList();
        var index = 0;
        foreach (var icon in icons)
        {
            icon.Init(pt[index]);
            icon.SetDepth(depth);
            StartCoroutine(icon.SetParent(pr[index]));
            index++;
			
            if (onClick == null)
            {
                continue;
            }
			
            var uiButton = icon.GetComponent<UIButton>();
            EventDelegate.Set(uiButton.onClick, () => onClick());
        }
    }

    /// <summary>
    /// イニシャライズ エナジーコア(複数)位置1:1関係
    /// </summary>
    /// <param name="powerCoreMasters">エナジーコアマスターそれぞれ</param>
    /// <param name="icons">アイコン描画object</param>
    /// <param name="parent">アイコン位置GameObject</param>
    /// <param name="depth">Depth</param>
    /// <param name="onClick">アイコンクリック時コールバック</param>
    private void InitPowerCoreIcons(ICollection<PowerCoreMaster> powerCoreMasters,
                                    ICollection<PowerCoreIcon2> icons,
                                    GameObject parent,
                                    int depth,
                                    Action onClick = null)
    {
        // Power-core masters paired with icons by position. All of them share one parent, one
        // depth and one click action.
        var masters = powerCoreMasters.ToList();
        var index = 0;
        foreach (var icon in icons)
        {
            icon.Init(masters[index]);
            icon.SetDepth(depth);
            StartCoroutine(icon.SetParent(parent));
            index++;
			
            if (onClick == null)
            {
                continue;
            }
			
            var uiButton = icon.GetComponent<UIButton>();
            EventDelegate.Set(uiButton.onClick, () => onClick());
        }
    }

    /// <summary>
    /// イニシャライズ エナジーコア(複数)位置リスト指定
    /// </summary>
    /// <param name="powerCoreMasters">エナジーコアマスターそれぞれ</param>
    /// <param name="icons">アイコン描画object</param>
    /// <param name="parent">アイコン位置GameObject</param>
    /// <param name="depth">Depth</param>
    /// <param name="onClick">アイコンクリック時コールバック</param>
    private void InitPowerCoreIcons(ICollection<PowerCoreMaster> powerCoreMasters,
                                    ICollection<PowerCoreIcon2> icons,
                                    ICollection<GameObject> parent,
                                    int depth,
                                    Action onClick = null)
    {
        // Parent-list power-core form. Parent i and master i go to icon i, with the same count
        // requirement on parent.
        var pr     = parent.ToList();
        var masters = powerCoreMasters.ToList();
        var index = 0;
        foreach (var icon in icons)
        {
            icon.Init(masters[index]);
            icon.SetDepth(depth);
            StartCoroutine(icon.SetParent(pr[index]));
            index++;
			
            if (onClick == null)
            {
                continue;
            }
			
            var uiButton = icon.GetComponent<UIButton>();
            EventDelegate.Set(uiButton.onClick, () => onClick());
        }
    }

    #endregion


    #region インスタンス生成（単体）

    /// <summary>
    /// インスタンス生成 カイジュウL（単体）
    /// </summary>
    /// <param name="onFinish">生成したIcon</param>
    /// <returns></returns>
    private IEnumerator InstantiateKaijuLIcon(Action<KaijuIcon2> onFinish)
    {
        // The check-then-add pair starts this prefab's load only if no earlier code has. After
        // Awake has run, the L path is already recorded, so this coroutine only waits.
        if (_pathLogList.All(x => x != FilePathKaijuIconL))
        {
            _pathLogList.Add(FilePathKaijuIconL);
            StartCoroutine(PrefabLoadAsync(FilePathKaijuIconL,
                res => _kaijuLResourceRequest = res));
        }

        // Polls once per frame. If two calls arrive before the load finishes, both wait here and
        // both continue once PrefabLoadAsync sets the field. If the load never completes, the loop
        // runs as long as the component lives.
        while (_kaijuLResourceRequest == null)
        {
            yield return null;
        }

        // asset is the loaded Object. The cast gives null when nothing was found at the path, and
        // throws InvalidCastException when the path holds something other than a GameObject.
        var go = (GameObject)_kaijuLResourceRequest.asset;
        // GetComponent returns null when the prefab root lacks KaijuIcon2; that is the null case
        // the Create callbacks test for.
        var icon = ObjectInstantiate(go).GetComponent<KaijuIcon2>();
        // onFinish runs inside this coroutine. In the Create methods it is the callback that
        // initializes the icon and then calls the caller's own callback.
        onFinish(icon);
    }

    /// <summary>
    /// インスタンス生成 カイジュウM（単体）
    /// </summary>
    /// <param name="onFinish">生成したIcon</param>
    /// <returns></returns>
    private IEnumerator InstantiateKaijuMIcon(Action<KaijuIcon2> onFinish)
    {       
        // M-size counterpart. It uses the M path and the M request field, in the same
        // wait-then-instantiate order.
        if (_pathLogList.All(x => x != FilePathKaijuIconM))
        {
            _pathLogList.Add(FilePathKaijuIconM);
            StartCoroutine(PrefabLoadAsync(FilePathKaijuIconM,
                res => _kaijuMResourceRequest = res));
       }

        while (_kaijuMResourceRequest == null)
        {
            yield return null;
        }

        var go = (GameObject)_kaijuMResourceRequest.asset;
        var icon = ObjectInstantiate(go).GetComponent<KaijuIcon2>();
        onFinish(icon);
    }

    /// <summary>
    /// インスタンス生成 カイジュウS（単体）
    /// </summary>
    /// <param name="onFinish">生成したIcon</param>
    /// <returns></returns>
    private IEnumerator InstantiateKaijuSIcon(Action<KaijuIcon2> onFinish)
    {
        // S-size counterpart, tied to the S path and the S request field.
        if (_pathLogList.All(x => x != FilePathKaijuIconS))
        {
            _pathLogList.Add(FilePathKaijuIconS);
            StartCoroutine(PrefabLoadAsync(FilePathKaijuIconS,
                res => _kaijuSResourceRequest = res));
        }

        while (_kaijuSResourceRequest == null)
        {
            yield return null;
        }

        var go = (GameObject)_kaijuSResourceRequest.asset;
        var icon = ObjectInstantiate(go).GetComponent<KaijuIcon2>();
        onFinish(icon);
    }

    /// <summary>
    /// インスタンス生成 封印アイテム（単体）
    /// </summary>
    /// <param name="onFinish">生成したIcon</param>
    /// <returns></returns>
    private IEnumerator InstantiateAwakeIcon(Action<AwakeIcon2> onFinish)
    {
        // The only single instantiate whose check can actually start a load after Awake, because
        // LoadAllPrefab never records the awake path. The first awake icon therefore starts the
        // load, and later ones find the path recorded.
        if (_pathLogList.All(x => x != FilePathAwakeIcon))
        {
            _pathLogList.Add(FilePathAwakeIcon);
            StartCoroutine(PrefabLoadAsync(FilePathAwakeIcon,
                res => _AwakeIconResourceRequest = res));
        }

        while (_AwakeIconResourceRequest == null)
        {
            yield return null;
        }

        var go = (GameObject)_AwakeIconResourceRequest.asset;
        var icon = ObjectInstantiate(go).GetComponent<AwakeIcon2>();
        onFinish(icon);
    }

    /// <summary>
    /// インスタンス生成 エナジーコア（単体）
    /// </summary>
    /// <param name="onFinish">生成したIcon</param>
    /// <returns></returns>
    private IEnumerator InstantiatePowerCoreNIcon(Action<PowerCoreIcon2> onFinish)
    {     
        // NORMAL power-core variant, waiting on the N request field.
        if (_pathLogList.All(x => x != FilePathPowerCoreN))
        {
            _pathLogList.Add(FilePathPowerCoreN);
            StartCoroutine(PrefabLoadAsync(FilePathPowerCoreN,
                res => _PowerCoreNResourceRequest = res));
        }

        while (_PowerCoreNResourceRequest == null)
        {
            yield return null;
        }

        var go = (GameObject)_PowerCoreNResourceRequest.asset;
        var icon = ObjectInstantiate(go).GetComponent<PowerCoreIcon2>();
        onFinish(icon);
    }

    /// <summary>
    /// インスタンス生成 エナジーコア（単体）
    /// </summary>
    /// <param name="onFinish">生成したIcon</param>
    /// <returns></returns>
    private IEnumerator InstantiatePowerCoreSIcon(Action<PowerCoreIcon2> onFinish)
    {
        // SYMPLE power-core variant, waiting on the S request field.
        if (_pathLogList.All(x => x != FilePathPowerCoreS))
        {
            _pathLogList.Add(FilePathPowerCoreS);
            StartCoroutine(PrefabLoadAsync(FilePathPowerCoreS,
                res => _PowerCoreSResourceRequest = res));
        }

        while (_PowerCoreSResourceRequest == null)
        {
            yield return null;
        }

        var go = (GameObject)_PowerCoreSResourceRequest.asset;
        var icon = ObjectInstantiate(go).GetComponent<PowerCoreIcon2>();
        onFinish(icon);
    }

    /// <summary>
    /// インスタンス生成 エナジーコア（単体）
    /// </summary>
    /// <param name="onFinish">生成したIcon</param>
    /// <returns></returns>
    private IEnumerator InstantiatePowerCoreIcon(Action<PowerCoreIcon2> onFinish)
    {        
        // CORE_ONRY power-core variant, waiting on the plain power-core request field.
        if (_pathLogList.All(x => x != FilePathPowerCore))
        {
            _pathLogList.Add(FilePathPowerCore);
            StartCoroutine(PrefabLoadAsync(FilePathPowerCore,
                res => _PowerCoreResourceRequest = res));
        }

        while (_PowerCoreResourceRequest == null)
        {
            yield return null;
        }

        var go = (GameObject)_PowerCoreResourceRequest.asset;
        var icon = ObjectInstantiate(go).GetComponent<PowerCoreIcon2>();
        onFinish(icon);
    }

    #endregion

    #region インスタンス生成（複数）

    /// <summary>
    /// インスタンス生成 カイジュウL（複数）
    /// </summary>
    /// <param name="createCount">生成数</param>
    /// <param name="onFinish">生成したIcon</param>
    /// <returns></returns>
    private IEnumerator InstantiateKaijuLIcon(int  createCount,
                                              Action<ICollection<KaijuIcon2>> onFinish)
    {
        if (_pathLogList.All(x => x != FilePathKaijuIconL))
        {
            _pathLogList.Add(FilePathKaijuIconL);
            StartCoroutine(PrefabLoadAsync(FilePathKaijuIconL,
                res => _kaijuLResourceRequest = res));
        }

        while (_kaijuLResourceRequest == null)
        {
            yield return null;
        }    

        // Creates one copy per frame, because each add is followed by a yield. With createCount 5,
        // copies appear over five successive frames, and onFinish runs in the frame after the
        // fifth copy. With createCount 0 the loop is skipped and an empty list is passed on.
        var result = new List<KaijuIcon2>();
        for (var index = 0; index < createCount; index++)
        {
            // The asset is cast again on each pass. It is always the same prefab, since the
            // request field is assigned only once per path.
            var go = (GameObject)_kaijuLResourceRequest.asset;
            result.Add(ObjectInstantiate(go).GetComponent<KaijuIcon2>());
            yield return null;
        }

        // The list holds the copies in creation order, which the InitKaijuIcons overloads rely on
        // to pair them with data by index.
        onFinish(result);
    }

    /// <summary>
    /// インスタンス生成 カイジュウM（複数）
    /// </summary>
    /// <param name="createCount">生成数</param>
    /// <param name="onFinish">生成したIcon</param>
    /// <returns></returns>
    private IEnumerator InstantiateKaijuMIcon(int  createCount,
                                              Action<ICollection<KaijuIcon2>> onFinish)
    {
        if (_pathLogList.All(x => x != FilePathKaijuIconM))
        {
            _pathLogList.Add(FilePathKaijuIconM);
            StartCoroutine(PrefabLoadAsync(FilePathKaijuIconM,
                res => _kaijuMResourceRequest = res));
        }

        while (_kaijuMResourceRequest == null)
        {
            yield return null;
        }

        // M-size batch. It spreads instantiation over frames in the same way as the L batch.
        var result = new List<KaijuIcon2>();
        for (var index = 0; index < createCount; index++)
        {
            var go = (GameObject)_kaijuMResourceRequest.asset;
            result.Add(ObjectInstantiate(go).GetComponent<KaijuIcon2>());
            yield return null;
        }

        onFinish(result);
    }

    /// <summary>
    /// インスタンス生成 カイジュウS（複数）
    /// </summary>
    /// <param name="createCount">生成数</param>
    /// <param name="onFinish">生成したIcon</param>
    /// <returns></returns>
    private IEnumerator InstantiateKaijuSIcon(int  createCount,
                                              Action<ICollection<KaijuIcon2>> onFinish)
    {
        if (_pathLogList.All(x => x != FilePathKaijuIconS))
        {
            _pathLogList.Add(FilePathKaijuIconS);
            StartCoroutine(PrefabLoadAsync(FilePathKaijuIconS,
                res => _kaijuSResourceRequest = res));
        }

        while (_kaijuSResourceRequest == null)
        {
            yield return null;
        }

        // S-size batch, with one new copy per frame and the list passed on after the last yield.
        var result = new List<KaijuIcon2>();
        for (var index = 0; index < createCount; index++)
        {
            var go = (GameObject)_kaijuSResourceRequest.asset;
            result.Add(ObjectInstantiate(go).GetComponent<KaijuIcon2>());
            yield return null;
        }

        onFinish(result);
    }

    /// <summary>
    /// インスタンス生成 封印アイテム（複数）
    /// </summary>
    /// <param name="createCount">生成数</param>
    /// <param name="onFinish">生成したIcon</param>
    /// <returns></returns>
    private IEnumerator InstantiateAwakeIcon(int  createCount,
                                             Action<ICollection<AwakeIcon2>> onFinish)
    {
        // The batch form can also start the awake prefab load on first use, the same as the single
        // form.
        if (_pathLogList.All(x => x != FilePathAwakeIcon))
        {
            _pathLogList.Add(FilePathAwakeIcon);
            StartCoroutine(PrefabLoadAsync(FilePathAwakeIcon,
                res => _AwakeIconResourceRequest = res));
        }
		
        while (_AwakeIconResourceRequest == null)
        {
            yield return null;
        }
		
        // Awake icons are collected in creation order for InitAwakeIcons to pair with the awake
        // items.
        var result = new List<AwakeIcon2>();
        for (var index = 0; index < createCount; index++)
        {
            var go = (GameObject)_AwakeIconResourceRequest.asset;
            result.Add(ObjectInstantiate(go).GetComponent<AwakeIcon2>());
            yield return null;
        }
        
        onFinish(result);
    }

    /// <summary>
    /// インスタンス生成 エナジーコア（複数）
    /// </summary>
    /// <param name="createCount">生成数</param>
    /// <param name="onFinish">生成したIcon</param>
    /// <returns></returns>
    private IEnumerator InstantiatePowerCoreNIcon(int  createCount,
                                                  Action<ICollection<PowerCoreIcon2>> onFinish)
    {
        if (_pathLogList.All(x => x != FilePathPowerCoreN))
        {
            _pathLogList.Add(FilePathPowerCoreN);
            StartCoroutine(PrefabLoadAsync(FilePathPowerCoreN,
                res => _PowerCoreNResourceRequest = res));
        }
		
        while (_PowerCoreNResourceRequest == null)
        {
            yield return null;
        }
		
        // NORMAL power-core batch, one instance per frame.
        var result = new List<PowerCoreIcon2>();
        for (var index = 0; index < createCount; index++)
        {
            var go = (GameObject)_PowerCoreNResourceRequest.asset;
            result.Add(ObjectInstantiate(go).GetComponent<PowerCoreIcon2>());
            yield return null;
        }
        
        onFinish(result);
    }

    /// <summary>
    /// インスタンス生成 エナジーコア（複数）
    /// </summary>
    /// <param name="createCount">生成数</param>
    /// <param name="onFinish">生成したIcon</param>
    /// <returns></returns>
    private IEnumerator InstantiatePowerCoreSIcon(int  createCount, 
                                                 Action<ICollection<PowerCoreIcon2>> onFinish)
    {
        if (_pathLogList.All(x => x != FilePathPowerCoreS))
        {
            _pathLogList.Add(FilePathPowerCoreS);
            StartCoroutine(PrefabLoadAsync(FilePathPowerCoreS,
               res => _PowerCoreSResourceRequest = res));
        }
		
        while (_PowerCoreSResourceRequest == null)
        {
            yield return null;
        }
		
        // SYMPLE power-core batch, one instance per frame.
        var result = new List<PowerCoreIcon2>();
        for (var index = 0; index < createCount; index++)
        {
            var go = (GameObject)_PowerCoreSResourceRequest.asset;
            result.Add(ObjectInstantiate(go).GetComponent<PowerCoreIcon2>());
            yield return null;
        }
        
        onFinish(result);
    }

    /// <summary>
    /// インスタンス生成 エナジーコア（複数）
    /// </summary>
    /// <param name="createCount">生成数</param>
    /// <param name="onFinish">生成したIcon</param>
    /// <returns></returns>
    private IEnumerator InstantiatePowerCoreIcon(int  createCount,
                                                  Action<ICollection<PowerCoreIcon2>> onFinish)
    {
        if (_pathLogList.All(x => x != FilePathPowerCore))
        {
            _pathLogList.Add(FilePathPowerCore);
            StartCoroutine(PrefabLoadAsync(FilePathPowerCore,
                res => _PowerCoreResourceRequest = res));
        }
		
        while (_PowerCoreResourceRequest == null)
        {
            yield return null;
        }
		
        // CORE_ONRY power-core batch, one instance per frame.
        var result = new List<PowerCoreIcon2>();
        for (var index = 0; index < createCount; index++)
        {
            var go = (GameObject)_PowerCoreResourceRequest.asset;
            result.Add(ObjectInstantiate(go).GetComponent<PowerCoreIcon2>());
            yield return null;
        }
        
        onFinish(result);
    }

    #endregion

    #region プレハブロード関数

    /// <summary>
    /// 必要な全部のプレハブをロード
    /// </summary>
    private void LoadAllPrefab()
    {
        // Uses the same check-then-add pattern as the instantiate coroutines, so no load that has
        // already been recorded is started a second time. The awake-item path is absent from this
        // list.
        if (_pathLogList.All(x => x != FilePathKaijuIconL))
        {
            _pathLogList.Add(FilePathKaijuIconL);
            StartCoroutine(PrefabLoadAsync(FilePathKaijuIconL, res => _kaijuLResourceRequest = res));
        }

        if (_pathLogList.All(x => x != FilePathKaijuIconM))
        {
            _pathLogList.Add(FilePathKaijuIconM);
            StartCoroutine(PrefabLoadAsync(FilePathKaijuIconM, res => _kaijuMResourceRequest = res));
        }

        if (_pathLogList.All(x => x != FilePathKaijuIconS))
        {
            _pathLogList.Add(FilePathKaijuIconS);
            StartCoroutine(PrefabLoadAsync(FilePathKaijuIconS, res => _kaijuSResourceRequest = res));
        }

        if (_pathLogList.All(x => x != FilePathPowerCoreN))
        {
            _pathLogList.Add(FilePathPowerCoreN);
            StartCoroutine(PrefabLoadAsync(FilePathPowerCoreN, res => _PowerCoreNResourceRequest = res));
        }

        if (_pathLogList.All(x => x != FilePathPowerCoreS))
        {
            _pathLogList.Add(FilePathPowerCoreS);
            StartCoroutine(PrefabLoadAsync(FilePathPowerCoreS, res => _PowerCoreSResourceRequest = res));
        }

        if (_pathLogList.All(x => x != FilePathPowerCore))
        {
            _pathLogList.Add(FilePathPowerCore);
            StartCoroutine(PrefabLoadAsync(FilePathPowerCore, res => _PowerCoreResourceRequest = res));
        }
    }

    /// <summary>
    /// プレハブのロード
    /// </summary>
    /// <param name="path">プレハブのファイルパス</param>
    /// <param name="onFinish">ロードしたプレハブ</param>
    /// <returns></returns>
    private IEnumerator PrefabLoadAsync(string path, Action<ResourceRequest> onFinish)
    {
        // Resources.LoadAsync returns a request at once and loads in the background.
        var prefab = Resources.LoadAsync(path);
        // Polls isDone each frame instead of yielding the request, so the callback runs in the
        // first frame after the load is seen to be complete.
        while (!prefab.isDone)
        {
            yield return null;
        }

        // Passes the finished request rather than the asset. The caller's lambda stores it in the
        // matching field, and that store is what releases the waiting instantiate coroutines.
        onFinish(prefab);
    }
    
    #endregion
    
    #region ツール類

    /// <summary>
    /// インスタンス生成
    /// </summary>
    /// <param name="go">生成したいコンポーネントを含んだGameObject</param>
	private GameObject ObjectInstantiate(GameObject go)
	{
		// Instantiate without a parent places the copy at the scene root. It is moved under its
		// real parent later by SetParent in the Init methods.
		var ges = (GameObject) Instantiate(go);
		// The copy's scale is set to (1, 1, 1) whatever scale the prefab itself stores.
		ges.transform.localScale = new Vector3(1, 1, 1);
		return ges;
	}
	#endregion
}
