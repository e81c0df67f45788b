using UnityEngine;

/// <summary>
/// The booster choice before a run. check is set before its scene loads, and being static it is
/// still set there.
/// </summary>
public class DialogItemManager : MonoBehaviour
{
    public static bool check;
}
