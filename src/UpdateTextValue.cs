using UnityEngine;

/// <summary>
/// Shows a control setting (ItemManager.keyDrag or keyPositionDrag, stored as 0 or 1) on its label.
/// </summary>
public class UpdateTextValue : MonoBehaviour
{
    public string key = ItemManager.keyDrag;
    public string[] texts = { "OFF", "ON" };

    private void Start()
    {
        UpdateText();
    }

    public void UpdateText()
    {
        GetComponent<TextMesh>().text = texts[PlayerPrefs.GetInt(key, 0)];
    }
}
