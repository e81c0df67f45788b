using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// Sends the game's app events to Facebook.
/// </summary>
public class FBManager : SingletonGame<FBManager>
{
    public void PutEventFB(string name, float value, Dictionary<string, object> parameters)
    {
        FB.LogAppEvent(name, value, parameters);
    }
}
