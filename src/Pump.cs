/*
 * Turns touches on the pump sprite into press and release states for its Animator, and counts pump
 * strokes to step the car's crash animation. A press takes input focus through InputManager and a
 * lift gives it back, so move and up events act only after a press that began on the pump.
 * Touch-down is refused once isDeActive is set.
 */
using UnityEngine;
using DG.Tweening;
using OBTAVEL;

public class Pump : InputBase
{
    static Animator _animator;

    private bool isActive;
    public bool isDeActive;

    private bool dwn;
    private Vector3 tmpVector;

    private int countPumpClick;

    public AudioClip pump_SFX;

    private void Awake()
    {
        _animator = GetComponent<Animator>();        
    }

    public void Init()
    {        
        PlayAnimation();
        countPumpClick = 0;
    }

    public void PlayAnimation(int number = 0)
    {                
        _animator.SetInteger("num_anim", number);
    }

    /// <summary>
    /// The fifth stroke plays crash stage 2, and the tenth plays stage 3 and resets the count, so
    /// strokes 11 to 15 run the same cycle again.
    /// </summary>
    public void PlusCountPump()
    {
        countPumpClick++;        
        if (countPumpClick == 5)
        {
            RoadLocation.Instance.PlayAnimationCrash(2);
        }
        if (countPumpClick == 10)
        {
            RoadLocation.Instance.PlayAnimationCrash(3);
            countPumpClick = 0;
        }
    }

    public void PlaySound()
    {
        AudioController.PlaySound(pump_SFX, StreamGroup.FX);
    }

    /// <summary>
    /// Sets num_anim to 1; Init's PlayAnimation() call sets it back to 0.
    /// </summary>
    public void ButtonUp()
    {
        dwn = false;
        isActive = false;
        PlayAnimation(1);
    }
    
    public void ButtonDown()
    {
        isActive = true;
        if (!dwn)
        {            
            dwn = true;         
        }
    }

    public override bool OnTouchDown(Vector2 point)
    {
        // A deactivated pump takes no touches.
        if (!ChackActive())
        {
            return false;
        }

        focus = true;
        InputManager.Instance.SetFocus(GetComponent<InputBase>());

        ButtonDown();

        return true;
    }

    public override bool OnTouchUp(Vector2 point)
    {
        ChackActive();
        if (focus == true)
        {
            focus = false;
            InputManager.Instance.RemoveFocus(GetComponent<InputBase>());

            // A lift off the collider just drops focus; ButtonUp and its animation run only when
            // the lift lands on the pump.
            if (gameObject.GetComponent<Collider2D>().OverlapPoint(point))
            {
                ButtonUp();
            }
        }

        return true;
    }

    public override bool OnTouchMove(Vector2 point)
    {
        ChackActive();
        if (focus == true)
        {
            // Dragging off the collider releases the pump and dragging back presses it again,
            // while focus is kept the whole time.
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

    public override bool OnTouchExit(Vector2 point)
    {
        focus = false;
        ButtonUp();
        ChackActive();
        
        return true;
    }

    private bool ChackActive()
    {
        if (isDeActive) 
        { 
            return false;
        }
        return true;
    }
}
