/// <summary>
/// The run's time bonus, shown on the end-of-match panel.
/// </summary>
public class TimeController : Singleton<TimeController>
{
    public int timebonus;
}
