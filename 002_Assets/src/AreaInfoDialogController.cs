using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ixvorio.GProject.Client.Models;
using UnityEngine;

/// <summary>
/// Builds the icons of AreaInfoDialog: the area's seal items and monsters, then packs their
/// images into one atlas texture.
/// </summary>
public class AreaInfoDialogController : MonoBehaviour
{
    public GameObject awakeIconParent;
    public GameObject kaijuIconParent;
    public int iconDepth = 20;

    private readonly List<Icon> icons = new List<Icon>();
    private Texture2D atlas;

    /// <summary>Removes the icons of the previous area.</summary>
    public void ClearIcon()
    {
        StopAllCoroutines();
        foreach (Icon icon in icons)
        {
            if (icon != null) Destroy(icon.gameObject);
        }
        icons.Clear();
    }

    /// <summary>One icon per item; null entries are skipped.</summary>
    public void CreateAwakeIcon(AwakeItemMaster[] awakes)
    {
        var list = (awakes ?? new AwakeItemMaster[0]).Where(x => x != null).ToList();
        if (list.Count == 0) return;
        SceneManager.sceneManager.IconFactory.CreateAwakeIcon(list, awakeIconParent, iconDepth,
            (ICollection<AwakeIcon2> created) => icons.AddRange(created.Cast<Icon>()));
    }

    public void CreateKaijuIcon(KaijuMaster[] kaijus)
    {
        var list = (kaijus ?? new KaijuMaster[0]).Where(x => x != null).ToList();
        if (list.Count == 0) return;
        SceneManager.sceneManager.IconFactory.CreateKaijuIcon(list, kaijuIconParent, iconDepth, IconFactory.KAIJU_ICON_SIZE.MIDDLE,
            (ICollection<KaijuIcon2> created) => icons.AddRange(created.Cast<Icon>()));
    }

    /// <summary>
    /// Once the icons of awakes and kaijus exist and their images have loaded, puts the images into
    /// one texture and points each icon at its region.
    /// </summary>
    public void CreateAtlas(AwakeItemMaster[] awakes, KaijuMaster[] kaijus)
    {
        int count = (awakes ?? new AwakeItemMaster[0]).Count(x => x != null) + (kaijus ?? new KaijuMaster[0]).Count(x => x != null);
        StartCoroutine(PackIcons(count));
    }

    private IEnumerator PackIcons(int count)
    {
        while (icons.Count < count || icons.Any(x => x != null && x.Main != null && !(x.Main.mainTexture is Texture2D)))
        {
            yield return null;
        }
        var mains = icons.Where(x => x != null && x.Main != null && x.Main.mainTexture is Texture2D).Select(x => x.Main).ToList();
        if (mains.Count == 0) yield break;

        atlas = new Texture2D(2048, 2048, TextureFormat.ARGB32, false);
        Dictionary<string, Rect> uvMap = TexPack.makeTexturePackWithTexture(mains.Select(x => (Texture2D)x.mainTexture).ToList(), atlas);
        foreach (UITexture main in mains)
        {
            Rect rect;
            if (!uvMap.TryGetValue(main.mainTexture.name, out rect)) continue;
            main.mainTexture = atlas;
            main.uvRect = rect;
        }
    }
}
