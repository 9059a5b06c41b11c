using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A road node: the nodes a car may drive on to from here.
/// </summary>
public class GizmobCell : MonoBehaviour
{
	public List<GizmobCell> connectList = new List<GizmobCell>();
}
