// Stand-in for the Unity engine: Camera, an orthographic view one unit high mapped onto the Screen.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = position - transform.position;
            float k = Screen.height / 2f;
            return new Vector3(p.x * k + Screen.width / 2f, p.y * k + Screen.height / 2f, p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float k = Screen.height / 2f;
            return transform.position + new Vector3((position.x - Screen.width / 2f) / k, (position.y - Screen.height / 2f) / k, position.z);
        }
    }
}
