using UnityEngine;

/// <summary>
/// The player's life: isDie while dead, and the whole seconds spent alive in the current wave,
/// counted while the game is Playing.
/// </summary>
public class LifeManager : Singleton<LifeManager>
{
    public bool isDie;
    private int wave;
    private float timeInWave;

    private void Update()
    {
        if (GameManager.state != GameManager.State.Playing || isDie)
        {
            return;
        }
        if (wave != SingletonGame<LevelManager>.Instance.GetWave())
        {
            wave = SingletonGame<LevelManager>.Instance.GetWave();
            timeInWave = 0;
        }
        timeInWave += Time.deltaTime;
    }

    public int getTimeInWave()
    {
        return (int)timeInWave;
    }
}
