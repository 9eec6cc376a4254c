// Stand-in for the Unity engine's UI Image: the sprite it shows.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }
}
