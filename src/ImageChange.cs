using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one of its sprites by index, on its SpriteRenderer or on its UI Image.
/// </summary>
public class ImageChange : MonoBehaviour
{
    public Sprite[] images;

    public void ChangeImage(int index)
    {
        GetComponent<SpriteRenderer>().sprite = images[index];
    }

    public void ChangeImageUI(int index)
    {
        GetComponent<Image>().sprite = images[index];
    }
}
