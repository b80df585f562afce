// Stand-in for the Unity engine: AsyncOperation and the requests of Resources and AssetBundle (they complete at once).
namespace UnityEngine
{
    public class AsyncOperation
    {
        internal bool done = true;

        internal AsyncOperation() { }

        public bool isDone { get { return done; } }

        public bool allowSceneActivation { get; set; } = true;
    }

    public sealed class ResourceRequest : AsyncOperation
    {
        internal ResourceRequest(Object asset) { this.asset = asset; }

        public Object asset { get; }
    }

    public sealed class AssetBundleRequest : AsyncOperation
    {
        internal AssetBundleRequest(Object asset) { this.asset = asset; }

        public Object asset { get; }
    }
}
