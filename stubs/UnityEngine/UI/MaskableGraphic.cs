// Stand-in for the Unity engine: a UI graphic that masks can clip.
namespace UnityEngine.UI;

public class MaskableGraphic : Graphic
{
}
