/*
 * Caches an Animator in a static field on Init and lets callers switch it on or off.
 */
using UnityEngine;
using DG.Tweening;

public class InterfaceAnimationController : MonoBehaviour
{
    static Animator _animator;

    public void Init()
    {
        _animator = GetComponent<Animator>();
    }

    public void Enable(bool value)
    {
        _animator.enabled = value;
    }

    public void PlayAnimation(int number)
    {
    }
}
