// Stand-in for the SpriteStudio 5 player: the callback run when an animation has played its times.
using UnityEngine;

namespace Library_SpriteStudio
{
    public delegate bool FunctionCallBackPlayEnd(GameObject objectControl);
}
