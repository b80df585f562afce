/*
 * Holds shared state for the training screen: five character-id slots, a packed thumbnail atlas
 * and its UV rectangles by key. Awake fills every slot with -1 to mark it empty and builds the
 * atlas. Child components then read Atlas and UvMap to draw images. Slots are filled by
 * setCharacterId(charaId) and cleared by setCharacterId(-1, index). checkEmpty and checkSelected
 * read them to build the bit flags below.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrainingEvolutionController : MonoBehaviour {


    /// <summary>
    /// Each flag is a separate bit (1, 2, 4, 8, 16, 32), so a status can be built by OR-ing several
    /// of them.
    /// </summary>
    public const int SELECT_MATERIAL_OK = 1 << 0;
    public const int SELECT_MATERIAL_NO = 1 << 1;
    public const int SELECT_MATERIAL_EVOLUTION = 1 << 2;
    public const int SELECT_BASE_OK = 1 << 3;
    public const int SELECT_BASE_NO = 1 << 4;
    public const int SELECT_MATERIAL_SELECTED = 1 << 5;

    /// <summary>
    /// -1 marks an empty slot. Ids are not checked for duplicates when stored.
    /// </summary>
    int[] characterId = new int[5];
    private Texture2D atlas;

    private bool isTraining;

    private Dictionary<string, Rect> uvMap;

    public bool IsTraining { get { return isTraining; } }

    public Texture2D Atlas { get { return atlas; } set { atlas = value; } }
    public Dictionary<string, Rect> UvMap { get { return uvMap; } set { uvMap = value; } }



    public void Awake()
    {
        uvMap = new Dictionary<string, Rect>();
        makeTex();

        for (int i = 0; i < characterId.Length; i++)
        {
            characterId[i] = -1;
        }

    }


	// Use this for initialization
    public void Start()
    {

	}
	
	// Update is called once per frame
    public void Update()
    {

	}

    public void setCharacterId(int charaId, int index)
    {
        characterId[index] = charaId;
    }

    /// <summary>
    /// Fills only the lowest-index empty slot. With all five slots taken, the call does nothing.
    /// </summary>
    public void setCharacterId(int charaId)
    {
        for (int i = 0; i < characterId.Length; i++)
        {
            if (characterId[i] == -1)
            {
                characterId[i] = charaId;

                return;
            }
        }
    }


    public void setBase()
    {
        isTraining = rankCheck();
    }

    private bool rankCheck()
    {

        return true;
    }

    public int getCharacterId(int index)
    {

        return characterId[index];
    }

    public int[] getCharacterIdAll()
    {

        // Returns the internal array itself, so changes made by the caller change the slots.
        return characterId;
    }

    public bool checkEmpty()
    {
        foreach (int i in characterId)
        {
            if (i == -1)
            {
                return true;
            }
        }

        return false;
    }

    public bool checkSelected(int charaId)
    {
        foreach (int i in characterId)
        {
            if (i == charaId)
            {
                return true;
            }

        }
        return false;

    }

    private void makeTex()
    {

        List<string> pathList = new List<string>();

        pathList.Add("Textures/puz_thum/1");
        pathList.Add("Textures/puz_thum/2");
        pathList.Add("Textures/puz_thum/3");
        pathList.Add("Textures/puz_thum/4");
        pathList.Add("Textures/puz_thum/5");
        pathList.Add("Textures/puz_thum/6");
        pathList.Add("Textures/puz_thum/7");
        pathList.Add("Textures/puz_thum/8");
        pathList.Add("Textures/puz_thum/9");
        pathList.Add("Textures/puz_thum/10");
        pathList.Add("Textures/puz_thum/11");
        pathList.Add("Textures/puz_thum/12");

        // A single 2048×2048 ARGB32 texture without mipmaps. TexPack packs the twelve thumbnails
        // into it and returns the UV map, which replaces the empty dictionary created in Awake.
        atlas = new Texture2D(2048, 2048, TextureFormat.ARGB32, false);

        uvMap = TexPack.makeTexturePack(pathList, atlas);

    }

}
