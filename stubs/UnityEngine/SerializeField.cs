// Stand-in for the Unity engine: marks a private field as serialized (Instantiate copies it, JsonUtility writes it).
namespace UnityEngine;

[System.AttributeUsage(System.AttributeTargets.Field)]
public class SerializeField : System.Attribute { }
