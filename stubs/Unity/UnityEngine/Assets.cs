// Stand-in for the Unity engine: the plain assets TextAsset, RuntimeAnimatorController, AnimationCurve and AssetBundle.
using System;

namespace UnityEngine
{
    public sealed class TextAsset : Object
    {
        internal TextAsset() { }

        public string text { get; internal set; } = "";
    }

    public class RuntimeAnimatorController : Object
    {
        internal RuntimeAnimatorController() { }
    }

    [Serializable]
    public sealed class AnimationCurve
    {
    }

    /// <summary>A blank bundle: what it loads is a blank placeholder of the requested type.</summary>
    public sealed class AssetBundle : Object
    {
        internal AssetBundle() { }

        public AssetBundleRequest LoadAsync(string name, Type type)
        {
            Object asset = type == typeof(GameObject) ? Blank(name) : Resources.Blank(type, name, null);
            return new AssetBundleRequest(asset);
        }

        static GameObject Blank(string name)
        {
            bool building = EngineLoop.buildingTemplate;
            EngineLoop.buildingTemplate = true;
            try { return new GameObject(name); }
            finally { EngineLoop.buildingTemplate = building; }
        }

        public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
    }
}
