using System.Collections;
using UnityEngine;

/// <summary>
/// Counts its label from one number to another over a time, ending on the second.
/// </summary>
public class RollNumber : MonoBehaviour
{
    public TextMesh txtMesh;

    public void Roll(int from, int to, float seconds)
    {
        StartCoroutine(Rolling(from, to, seconds));
    }

    private IEnumerator Rolling(int from, int to, float seconds)
    {
        for (float time = 0; time < seconds; time += Time.deltaTime)
        {
            txtMesh.text = (int)(from + (to - from) * time / seconds) + string.Empty;
            yield return null;
        }
        txtMesh.text = to + string.Empty;
    }
}
