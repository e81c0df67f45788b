using UnityEngine;

/// <summary>
/// Holds an EffectSettings reference only; no behaviour of its own.
/// </summary>
public class BulletNew : MonoBehaviour {
    public EffectSettings effectSettings;

    void Start () {
    }

    // Update is called once per frame
    void Update () {
		
	}
}
