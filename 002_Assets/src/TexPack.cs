/*
 * Packs textures into one atlas and returns a map from texture name to its UV rectangle in that
 * atlas. The textures can come from Resources paths, from textures already loaded, or from
 * downloads made through an AssetBundleDownloader.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ixvorio.GProject.Client.Models;

public class TexPack : MonoBehaviour
{

    public void Awake()
    {

    }
   
	// Use this for initialization
	public void Start()
    {
        
	}

    public static Dictionary<string, Rect> makeTexturePack(List<string> pathList , Texture2D atlas )
    {
        List<Texture2D> texList = new List<Texture2D>();
        foreach (string st in pathList)
        {
            texList.Add(Resources.Load(st) as Texture2D);
        }

        // PackTextures uses 1 pixel of padding and a 2048 maximum size, and returns normalized
        // rects in input order, so rects[i] belongs to pathList[i].
        Rect[] rects = atlas.PackTextures(texList.ToArray(), 1, 2048);
        Dictionary<string, Rect> uvMap = new Dictionary<string, Rect>();
        for (int i = 0; i < rects.Length; i++)
        {
            // The key is the last path segment, so "Icons/item01" is stored as "item01"; a later
            // path ending in the same name keeps the first rect.
            string[] path = pathList[i].Split(new char[] { '/' });

            if (uvMap.ContainsKey(path[path.Length-1]))
            {
               // error being added
                continue;
            }

            Debug.Log(path[path.Length - 1]);
            uvMap.Add(path[path.Length-1], rects[i]);
        }

        return uvMap;
    }

    public static Dictionary<string, Rect> makeTexturePackWithTexture(List<Texture2D> textures, Texture2D atlas)
    {

        Rect[] rects = atlas.PackTextures(textures.ToArray(), 1, 2048);
        Dictionary<string, Rect> uvMap = new Dictionary<string, Rect>();
        for (int i = 0; i < rects.Length; i++)
        {
            // Keys come from the texture's own name instead of a path; duplicate names keep the
            // first rect.
            string texName = textures[i].name;
            if (uvMap.ContainsKey(texName))
            {
                // error being added
                continue;
            }
            
            Debug.Log(texName);
            uvMap.Add(texName, rects[i]);
        }
        return uvMap;
    }

    /// <summary>
    /// Must be run as a coroutine: it issues one request per frame, waits up to 60 s of frame time
    /// for the callbacks, packs whatever arrived and passes the map to onFinish.
    /// </summary>
    public static IEnumerator makeTexturePackFromAssetBundle(HashSet<DownloadList2Master> downloadList, Texture2D atlas ,AssetBundleDownloader downloader,System.Action<Dictionary<string, Rect>> onFinish)
    {
        if(downloader == null)
        {
            Debug.LogError("downloader is Null");
            yield break;
        }

        //一括ダウンロードが上手くいかないから一個づつ取ってくる
        Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
        Dictionary<string, Rect> uvMap = new Dictionary<string, Rect>();

        List<DownloadList2Master> work = downloadList.ToList();
        int idx = 0;
        while (work.Count > idx)
        {
            downloader.GetTextureIcon(
            work[idx].DlcId,
            work[idx].DlcVersion,
            work[idx].FileType,
            (Texture tex) =>
            {
                textures.Add(tex.name, tex as Texture2D);
            });
            idx++;
            yield return null;
        }

        //終わるまで待つ
        float timer = 60;
        // Waiting ends when every request has produced a texture or the timer runs out; textures
        // that never arrive are absent from both the atlas and the map.
        while (textures.Count < work.Count && timer > 0)
        {
            timer -= Time.deltaTime;
            yield return null;
        }

        if (timer < 0)
        {
            Debug.LogError("Time out");
        }

        //終わったとき
        Rect[] rects = atlas.PackTextures(textures.Values.ToArray(), 1, 2048);

        
        //ここで名前を取得してマップに入れていく
        //配列を数字で回す
        int count = 0;
        // Keys and Values of the same unchanged dictionary enumerate in matching order, so
        // counting through the keys pairs each name with its packed rect.
        foreach (string key in textures.Keys)
        {
            //範囲外ならやめる
            if(count >= rects.Length)
            {
                break;
            }

            string work_key = key;
            //追加処理
            if (uvMap.ContainsKey(work_key))
            {
                // error being added
            }
            else
            {
                    Debug.Log(work_key);
                    uvMap.Add(work_key, rects[count]);
                count++;
            }
            
        }
        onFinish(uvMap);
    }



}
