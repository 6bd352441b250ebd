/*
 * Slides a pause panel down from above and back up, freezing time and audio while it is shown and
 * hiding the in-game buttons meanwhile. Init must run first, to put the panel at y = 8 and clear
 * the state.
 */
using UnityEngine;
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using System;

public class PauseModule : MonoBehaviour
{
    public GameObject interfaceBtn;

    public bool IsActive
    {
        get { return isActive; }
    }

    public ButtonController btnMusic;
    public ButtonController btnSounds;

    public bool isActive;

    public static Action OnShow;
    public static Action OnClose;

    public void Init()
    {
        isActive = false;
        btnMusic.Init();
        btnSounds.Init();
        interfaceBtn.SetActive(true);
        gameObject.transform.position = new Vector3(0, 8, -5.0f);
    }

    public void On()
    {        
        interfaceBtn.SetActive(false);
        isActive = true;
        // isActive is set before the slide, so a second Esc during the slide-in already closes the
        // panel; time stops only once the slide ends.
        gameObject.transform.DOMoveY(0, 0.4f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            isActive = true;
            // On the road nothing subscribes to OnShow and OnClose.
            OnShow?.Invoke();
            Time.timeScale = 0;
        });
        AudioControllerBase.Pause(true);        
    }

    public void Off()
    {        
        isActive = false;
        Time.timeScale = 1;
        AudioControllerBase.Pause(false);
        interfaceBtn.SetActive(true);
        // Stops a slide-in that is still running, so its completion cannot freeze time again.
        DOTween.Kill(gameObject.transform);
        gameObject.transform.DOMoveY(8, 0.4f).SetEase(Ease.OutBack).OnComplete(() => 
        { 
            // The road's pause flag is cleared only after the panel has left, so the road stays
            // still during the slide-out.
            RoadLocation.Instance._Pause = false;
            OnClose?.Invoke();
        });
    }
}
