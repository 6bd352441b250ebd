/*
 * Drives the car's Animator through two integer parameters, one for obstacle reactions and one for
 * crash stages, and passes pump events on to the road controller through RoadLocation.Instance.
 */
using UnityEngine;
using DG.Tweening;

public class CarAnimationsController : MonoBehaviour
{
    static Animator _animator;
        
    public Transform obCar;

    public int randKoef;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
    }
    public void Init()
    {        
        PlayAnimation(0);
        randKoef = 5;
    }

    public void PlayAnimation(int number)
    {        
        _animator.SetInteger("obstaclesID", number);
    }

    public void PlayAnimationCrash(int number )
    {        
        _animator.SetInteger("ob_Crash", number);
    }

    public void ActivationPump()
    {
    }
    public void DeactivePump()
    {
        // Hands over to PumpDeactive, which clears the two nearest segments and ramps the road
        // back up to speed.
        RoadLocation.Instance.PumpDeactive();
    }

    public void HidePump()
    {
        RoadLocation.Instance.HidePump();
    }
}
