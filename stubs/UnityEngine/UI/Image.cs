// Stand-in for Unity's UI Image: a tint and a sprite, not drawn.
namespace UnityEngine.UI;

public class Image : MonoBehaviour
{
    public Color color = Color.white;
    public Sprite sprite;
}
