/*
 * Runs a once-per-second multiplayer countdown shown on a TextMesh. Each tick decrements the
 * remaining seconds, shows them zero-padded, and has GameManager compare wave progress, using
 * local values if the player died and peer values otherwise. At zero it stops and asks GameManager
 * to end the game.
 */
using UnityEngine;

public class MultiWinLoseController : Singleton<MultiWinLoseController>
{
    public TextMesh coutDown;
    public int timeCoutDown;
    private float sec;
    public bool isStart;
    private bool checkStart;

    void Start()
    {
        coutDown.text = string.Empty;
    }
    void Update()
    {
        if (!isStart) return;

        sec += Time.deltaTime;

        if (sec >= 1f)
        {
            // Resetting to zero rather than subtracting one drops the leftover fraction of the
            // frame.
            sec = 0f;
            TimeUp();
        }
    }

    public void StartCoutDown()
    {
        // checkStart is never cleared, so after StopCoutDown a later StartCoutDown does nothing.
        if (!checkStart)
        {
            isStart = true;
            checkStart = true;
        }
    }
    public void StopCoutDown()
    {
        isStart = false;
        coutDown.text = string.Empty;
    }

    void TimeUp()
    {
        // Once a multiplayer win or loss is set, the countdown halts and clears without
        // decrementing.
        if (GameManager.state == GameManager.State.WinMulti || GameManager.state == GameManager.State.LoseMulti)
        {
            isStart = false;
            coutDown.text = string.Empty;
            return;
        }

        timeCoutDown--;

        if (coutDown == null) return;
        // For example, 7 shows as "07" and 12 shows as "12".
        if (timeCoutDown < 10)
        {
            coutDown.text = "0" + timeCoutDown;
        }
        else
        {
            coutDown.text = string.Empty + timeCoutDown;
        }
        if (LifeManager.Instance.isDie)
        {
            GameManager.Instance.CheckWinLoseThis(LevelManager.Instance.GetWave(), LifeManager.Instance.getTimeInWave());
        }
        else
        {
            GameManager.Instance.CheckWinLose(MultiPeerInfo.Instance.getWave(), MultiPeerInfo.Instance.getTimeInWave());
        }

        if (timeCoutDown <= 0)
        {
            isStart = false;
            GameManager.Instance.CheckEndGame();
        }
    }
}
