// Stand-in for Unity's Quaternion: rotations are only passed on, so only the identity exists.
namespace UnityEngine;

public struct Quaternion
{
}
