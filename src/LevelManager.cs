/// <summary>
/// The run's waves: GetWave is the wave the player has reached.
/// </summary>
public class LevelManager : SingletonGame<LevelManager>
{
    public int wave = 1;

    public int GetWave()
    {
        return wave;
    }
}
