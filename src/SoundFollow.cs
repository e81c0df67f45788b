using UnityEngine;

/// <summary>
/// A button's click sound, played while the Sound setting (ButtonController.Sound) is on: stored 0,
/// the setting's first state.
/// </summary>
public class SoundFollow : MonoBehaviour
{
    public void PlaySound()
    {
        if (PlayerPrefs.GetInt(EncryptManager.decode("MAAYQAc="), 0) == 0)
        {
            GetComponent<AudioSource>().Play();
        }
    }
}
