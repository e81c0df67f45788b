using UnityEngine;

/// <summary>
/// A stone that GroupStone collects.
/// </summary>
public class StoneObject : MonoBehaviour
{
}
