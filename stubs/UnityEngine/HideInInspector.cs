// Stand-in for the Unity engine: hides a field in the inspector (no effect on serialization).
namespace UnityEngine;

[System.AttributeUsage(System.AttributeTargets.Field)]
public class HideInInspector : System.Attribute { }
