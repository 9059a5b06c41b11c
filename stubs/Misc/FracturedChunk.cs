// Stand-in for the fracturing asset: a piece of a broken object, a plain component.
using UnityEngine;

public class FracturedChunk : MonoBehaviour
{
}
