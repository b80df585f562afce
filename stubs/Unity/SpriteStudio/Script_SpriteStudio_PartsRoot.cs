// Stand-in for the SpriteStudio 5 player's parts root: nothing is drawn and no animation data is read, so an animation
// played a given number of times ends on the next frame and calls FunctionPlayEnd; one played 0 times loops for ever;
// an index that ListInformationPlay doesn't hold plays nothing and answers false.
using Library_SpriteStudio;
using UnityEngine;

public class Script_SpriteStudio_PartsRoot : MonoBehaviour
{
    public enum PlayStyle
    {
        NO_CHANGE = -1,
        NORMAL = 0,
    }

    public AnimationInformationPlay[] ListInformationPlay;
    public Material[] TableMaterial = new Material[0];
    public int FrameNoInitial;
    public FunctionCallBackPlayEnd FunctionPlayEnd;

    bool playingToEnd;

    public int AnimationGetIndexNo(string Name)
    {
        if (ListInformationPlay == null) return -1;
        for (int i = 0; i < ListInformationPlay.Length; i++)
        {
            if (ListInformationPlay[i] != null && ListInformationPlay[i].Name == Name) return i;
        }
        return -1;
    }

    public bool AnimationPlay(int No, int TimesPlay, int FrameInitial, float RateSpeed, PlayStyle KindStylePlay,
        string LabelStart, int FrameOffsetStart, string LabelEnd, int FrameOffsetEnd)
    {
        if (ListInformationPlay == null || No < 0 || No >= ListInformationPlay.Length) return false;
        playingToEnd = TimesPlay > 0;
        return true;
    }

    void Update()
    {
        if (!playingToEnd) return;
        playingToEnd = false;
        if (FunctionPlayEnd != null) FunctionPlayEnd(gameObject);
    }
}
