using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Countdown on scaled time, shown in its text; at zero it stops and sends its owner the method
/// named in message (GameOver on the road, CallFinish at the fire).
/// </summary>
public class Timer : MonoBehaviour
{
    public float seconds = 60f;
    public string message;
    public Text text;

    private float timeLeft;
    private bool run;

    public void Init()
    {
        run = false;
        timeLeft = seconds;
        ShowTime();
    }

    public void StartTimer()
    {
        run = true;
    }

    public void StopTimer()
    {
        run = false;
    }

    void Update()
    {
        if (!run)
        {
            return;
        }
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0)
        {
            timeLeft = 0;
            run = false;
            ShowTime();
            SendMessageUpwards(message);
            return;
        }
        ShowTime();
    }

    private void ShowTime()
    {
        int left = Mathf.CeilToInt(timeLeft);
        text.text = string.Format("{0}:{1:00}", left / 60, left % 60);
    }
}
