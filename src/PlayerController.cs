using UnityEngine;

/// <summary>
/// The player's ship: the type and level of its bullets, which the bonus drops read.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public int typeBull;
    public int levelBull;
}
