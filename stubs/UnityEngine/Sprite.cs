// Stand-in for the Unity engine: a sprite asset (a name only).
namespace UnityEngine;

public sealed class Sprite : Object
{
}
