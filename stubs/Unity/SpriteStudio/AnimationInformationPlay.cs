// Stand-in for the SpriteStudio 5 player: the name of one animation of a parts root.
namespace Library_SpriteStudio
{
    [System.Serializable]
    public class AnimationInformationPlay
    {
        public string Name;
    }
}
