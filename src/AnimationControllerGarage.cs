/*
 * Drives the garage scene's two Spine skeletons, each on track 0, so any later SetAnimation call
 * replaces what that skeleton was playing.
 */
using DG.Tweening;
using OBTAVEL;
using UnityEngine;
using Spine.Unity;

public class AnimationControllerGarage : MonoBehaviour {
    public SkeletonAnimation alarmAnimation;
    public SkeletonAnimation carAndDogAnimation;

    public void Init() {
        carAndDogAnimation.state.SetAnimation(0,"MainAnimation2", true);
        alarmAnimation.state.SetAnimation(0, "Off", false);
        // The value PlaySound returns is used as the delay, so the map opens only once that delay
        // has passed.
        DOVirtual.DelayedCall(AudioController.PlaySound("hp-18"), delegate {
            MapController.Instance.OpenMap();
        });
    }

    public void GetAlarmAnimation(string name, bool loop) {
        alarmAnimation.state.SetAnimation(0, name, loop);
    }

    public void GetCarAndDogAnimation(string name, bool loop) {
        carAndDogAnimation.state.SetAnimation(0, name, loop);
    }
}
