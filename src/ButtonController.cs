/*
 * Turns touches on a sprite button into one action chosen by its Button type. A touch-down takes
 * input focus through InputManager and shows the pressed sprite. Moving keeps the pressed look
 * only while the point stays over the Collider2D. Release drops focus, restores the released
 * sprite and, if the point is still over the collider, runs OnButtonPress. That method plays the
 * optional click sound, then dispatches on type to a handler that mostly calls a singleton manager
 * or opens a store URL. For radio buttons, is_enabled picks which pair of sprites is shown.
 */
using OBTAVEL;
using OBTAVEL.IAP;

using UnityEngine;
public class ButtonController : InputBase
{
    /// <summary>
    /// Selects which handler OnButtonPress runs; it is set per instance.
    /// </summary>
    public Button type;
    /// <summary>
    /// Non-radio buttons use index 0 when released and 1 when pressed. Radio buttons also use 2 and
    /// 3 for the released and pressed look when is_enabled is false, so they need at least four
    /// entries.
    /// </summary>
    public Sprite[] sprites;

    public bool radio;
    public AudioClip click_sound;

    private SpriteRenderer button_renderer;
    /// <summary>
    /// Only changes which sprite pair a radio button shows; OnButtonPress does not check it, so
    /// presses still run when it is false.
    /// </summary>
    public bool is_enabled = true;

    private void Awake()
    {
        // When the renderer is missing, ButtonDown and ButtonUp skip all work.
        button_renderer = gameObject.GetComponent<SpriteRenderer>();
        // A Music-type button deactivates its own object here, so it starts hidden.
        if (type == Button.Music)
        {
            gameObject.SetActive(false);
        }
    }

    void Start()
    {
        Init();
    }

    public void Init()
    {
        ButtonUp();
    }

    /// <summary>
    /// Stores the state and redraws the released sprite at once, so a radio button shows its new
    /// state without waiting for a touch.
    /// </summary>
    public void SetButtonState(bool enable)
    {
        is_enabled = enable;
        ButtonUp();
    }

    void SwitchRadio(bool enable)
    {
        is_enabled = enable;
    }

    /// <summary>
    /// Toggles all audio from the FX group's state. If FX is unmuted, IsMuted is false and mute
    /// becomes true, so every stream is muted and is_enabled becomes false, which shows the radio
    /// sprite at index 2.
    /// </summary>
    public void SoundsButton()
    {
        bool mute = !AudioController.GetGroup(StreamGroup.FX).IsMuted();
        AudioController.MuteAllStreams(mute, true);
        SetButtonState(!mute);
    }
    public void MusicButton()
    {
    }

    public void PlayButton()
    {
            GameManager.Instance.LayoutTransition(GameManager.Scenes.Garage);
    }
    public void SettingsButton()
    {
    }
    public void MenuButton()
    {
        GameManager.Instance.LayoutTransition(GameManager.Scenes.Menu);
    }
    public void PauseButton()
    {
        RoadLocation.Instance.Pause();
    }
    public void ResumeButton()
    {
        RoadLocation.Instance.Resume();
    }
    public void RestartButton()
    {
        // Time.timeScale is global and outlives scene loads, so it is set back to 1 before the
        // road scene reloads.
        Time.timeScale = 1f;
        GameManager.Instance.LayoutTransition(GameManager.Scenes.Road);
    }
    public void PurchaseButton()
    {
        BillingManager.Purchase(Products.SKU_ADMOB);
    }

    /// <summary>
    /// Up passes -1 and down passes +1 to the road car's lane check.
    /// </summary>
    public void BtnCarUp()
    {
        RoadLocation.Instance.ChekLineRoadCar(-1);
    }
    public void BtnCarDown()
    {
        RoadLocation.Instance.ChekLineRoadCar(1);
    }

    public void BtnNextLocation()
    {
        RoadLocation.Instance.NextLocation();
    }
    public void BtnMapClick()
    {
        MapController.Instance.OpenMap();
    }

    /// <summary>
    /// Requires a FirePoint component on this object and forwards its Number to the map.
    /// </summary>
    public void BtnFirePoint()
    {
        MapController.Instance.ActivateFirePoint(GetComponent<FirePoint>().Number);
    }

    public void BtnGoToFirePoint()
    {
        Garage.Instance.GoToNextLocation();
    }

    public void BtnBackToGarage()
    {
        MapController.Instance.CloseMap(false);
    }

    /// <summary>
    /// Requires a Window component on this object.
    /// </summary>
    public void BtnWindow()
    {
        GetComponent<Window>().WindowTap();
    }

    /// <summary>
    /// Restores the normal time scale before going to the menu, as RestartButton does.
    /// </summary>
    public void BtnMenuTable()
    {
        Time.timeScale = 1f;
        MenuButton();
    }

    public void testBtn()
    {

    }

    public void BtnAlarm()
    {
        // Requires an AlarmBtnController component on the same object.
        GetComponent<AlarmBtnController>().Switch();
    }

    /// <summary>
    /// Each store button opens a fixed store listing URL through the platform's URL handler.
    /// </summary>
    public void BtnRate()
    {
        Application.OpenURL("market://details?id=com.JalneVan.HippoFirePatrol");
    }
    public void BtnOtherGame1()
    {
        Application.OpenURL("market://details?id=com.ValnoVik.HippoWashing");
    }
    public void BtnOtherGame2()
    {
        Application.OpenURL("market://details?id=com.ValnoVik.InteractiveSongGippo");
    }
    public void BtnOtherGame3()
    {
        Application.OpenURL("market://details?id=com.JalneVan.HippoBus");
    }
    public void BtnOtherGame4()
    {
        Application.OpenURL("market://details?id=com.ValnoVik.FiveLittleMonkeys");
    }
    public void BtnOtherGame5()
    {
        Application.OpenURL("market://details?id=com.ValnoVik.AngryFishes");
    }
    public void BtnOtherGame6()
    {
        Application.OpenURL("market://details?id=com.ValnoVik.teachwords");
    }

    /// <summary>
    /// Always claims the touch by returning true. carUp and carDown run their action on touch-down
    /// by calling OnTouchUp at once with the same point. Focus is already true, so the release
    /// handling and the overlap check run immediately.
    /// </summary>
    public override bool OnTouchDown(Vector2 point)
    {
        focus = true;
        InputManager.Instance.SetFocus(GetComponent<InputBase>());

        ButtonDown();

        if(type == Button.carDown || type == Button.carUp)
        {
            OnTouchUp(point);
        }

        return true;
    }    

    public enum Button
    {
        Sounds, Music, Play, Settings,
        Pause, Resume, Menu, Restart, Purchase,
        ExitSubmit, ExitCancel, EscButton, carUp,
        carDown, nextLocation, mapClick, firePoint,
        goToFirePoint, backToGarage, window, menuTable,
        test, alarm, rate, OtherGame1, OtherGame2, OtherGame3,
        OtherGame4, OtherGame5, OtherGame6
    }

    /// <summary>
    /// The click sound plays before the action, even for actions that leave the scene.
    /// </summary>
    public void OnButtonPress()
    {
        if (click_sound != null)
        {
            AudioController.PlaySound(click_sound);
        }

        switch (type)
        {
            case Button.Sounds:
                SoundsButton();
                break;
            case Button.Music:
                MusicButton();
                break;

            case Button.Play:
                PlayButton();
                break;


            case Button.Settings:
                SettingsButton();
                break;

            case Button.Menu:
                MenuButton();
                break;

            case Button.Pause:
                PauseButton();
                break;

            case Button.Resume:
                ResumeButton();
                break;

            case Button.Restart:
                RestartButton();
                break;

            case Button.Purchase:
                PurchaseButton();
                break;

            case Button.ExitSubmit:
                Application.Quit();

                break;
            case Button.ExitCancel:
                MenuController.Instance.ShowExitDialogue();
                break;
            case Button.EscButton:
                // The current layout's OnEsc delegate may be null, so it is only invoked when one
                // is set.
                if (GameManager.Instance.gLayout.OnEsc != null)
                    GameManager.Instance.gLayout.OnEsc();
                break;
            case Button.carUp:
                BtnCarUp();
                break;
            case Button.carDown:
                BtnCarDown();
                break;
            case Button.nextLocation:
                BtnNextLocation();
                break;
            case Button.mapClick:
                BtnMapClick();
                break;
            case Button.firePoint:
                BtnFirePoint();
                break;
            case Button.goToFirePoint:
                BtnGoToFirePoint();
                break;
            case Button.backToGarage:
                BtnBackToGarage();
                break;
            case Button.window:
                BtnWindow();
                break;
            case Button.menuTable:
                BtnMenuTable();
                break;

            case Button.test:
                testBtn();
                break;
            case Button.alarm:
                BtnAlarm();
                break;
            case Button.rate:
                BtnRate();
                break;
            case Button.OtherGame1:
                BtnOtherGame1();
                break;
            case Button.OtherGame2:
                BtnOtherGame2();
                break;
            case Button.OtherGame3:
                BtnOtherGame3();
                break;
            case Button.OtherGame4:
                BtnOtherGame4();
                break;
            case Button.OtherGame5:
                BtnOtherGame5();
                break;
            case Button.OtherGame6:
                BtnOtherGame6();
                break;
        }
    }

    /// <summary>
    /// Shows the pressed sprite, which is index 1, or index 3 for a disabled radio button.
    /// </summary>
    public void ButtonDown()
    {
        if (button_renderer != null && sprites.Length > 0)
        {
            if (radio)
            {
                button_renderer.sprite = is_enabled ? sprites[1] : sprites[3];
            }
            else
            {
                button_renderer.sprite = sprites[1];
            }
        }
    }

    /// <summary>
    /// Shows the released sprite, which is index 0, or index 2 for a disabled radio button.
    /// </summary>
    public void ButtonUp()
    {
        if (button_renderer != null && sprites.Length > 0)
        {
            if (radio)
            {
                button_renderer.sprite = is_enabled ? sprites[0] : sprites[2];
            }
            else
            {
                button_renderer.sprite = sprites[0];
            }
        }
    }

    /// <summary>
    /// Does nothing but return true unless this button holds focus. After a car button has fired on
    /// touch-down, focus is already false, so its real release does not press it a second time.
    /// </summary>
    public override bool OnTouchUp(Vector2 point)
    {
        if (focus)
        {
            focus = false;
            InputManager.Instance.RemoveFocus(GetComponent<InputBase>());

            ButtonUp();

            // The press only counts if the release point is over this object's Collider2D, so
            // dragging off before lifting cancels it; the object needs a Collider2D.
            if (gameObject.GetComponent<Collider2D>().OverlapPoint(point))
            {
                OnButtonPress();
            }
        }
        return true;
    }
    /// <summary>
    /// While focused, the pressed look follows the finger: pressed over the collider, released
    /// outside it.
    /// </summary>
    public override bool OnTouchMove(Vector2 point)
    {
        if (focus)
        {
            if (gameObject.GetComponent<Collider2D>().OverlapPoint(point))
            {
                ButtonDown();
            }
            else
            {
                ButtonUp();
            }
        }
        return true;
    }
    /// <summary>
    /// Clears focus and shows the released sprite without running the action.
    /// </summary>
    public override bool OnTouchExit(Vector2 point)
    {
        focus = false;
        ButtonUp();
        return true;
    }
}
