using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The online round's betting countdown. currentCounter shows the whole seconds left; when the countdown runs
/// out the table's bets close (OnlineGameManager.onBetLock) if the round was started with isBetLockOnEnd.
/// </summary>
public class Timer : MonoBehaviour
{
    public static Timer instance;
    public int currentCounter;
    public Text timerText;

    float timeLeft;
    bool isRunning;
    bool isBetLockOnEnd;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (!isRunning)
            return;
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0)
        {
            timeLeft = 0;
            isRunning = false;
        }
        ShowCounter();
        if (!isRunning && isBetLockOnEnd)
        {
            LogHandller.Log("Betting time over, locking bets ");
            OnlineGameManager.instance.onBetLock();
        }
    }

    void ShowCounter()
    {
        currentCounter = Mathf.CeilToInt(timeLeft);
        if (timerText != null)
            timerText.text = "" + currentCounter;
    }

    /// <summary>
    /// Starts (or stops) the countdown with time seconds left; a time already used up closes the bets on the
    /// next frame.
    /// </summary>
    public void toggleTimer(bool isStart, int time, bool isBetLockOnEnd)
    {
        this.isBetLockOnEnd = isBetLockOnEnd;
        timeLeft = time < 0 ? 0 : time;
        isRunning = isStart;
        ShowCounter();
    }

    /// <summary>
    /// Sets the seconds left and keeps counting (the server's time after a reconnect; 0 closes the bets).
    /// </summary>
    public void UpdateTime(int time)
    {
        toggleTimer(true, time, isBetLockOnEnd);
    }

    /// <summary>
    /// Betting is over: the countdown stops at 0 and keeps the round's remaining time for GetCurrentTime.
    /// </summary>
    public void StopTimer(float time)
    {
        isRunning = false;
        timeLeft = 0;
        ShowCounter();
        timeLeft = time;
    }

    public float GetCurrentTime()
    {
        return timeLeft;
    }

    /// <summary>True while bets can be placed.</summary>
    public bool EndTimer()
    {
        return isRunning && timeLeft > 0;
    }

    public bool IsTimeRunning()
    {
        return isRunning;
    }

    public bool IsTimeOver()
    {
        return !isRunning;
    }

    /// <summary>True once the countdown has stopped, so the bet buttons are closed.</summary>
    public bool IsAnimationTimeEnded()
    {
        return !isRunning;
    }
}
