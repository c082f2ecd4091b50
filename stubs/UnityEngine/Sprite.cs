// Stand-in for Unity's Sprite: art is not drawn here, so a sprite is only an object.
namespace UnityEngine;

public class Sprite : Object
{
}
