// Stand-in for the Unity engine: a wheel's ground contact (the game reads none of it; GetGroundHit's result says whether there is one).
namespace UnityEngine;

public struct WheelHit
{
}
