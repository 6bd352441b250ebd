/*
 * Drives a fire truck ladder rescue. LadderActivate works out from the window's height how many
 * ladder segments to extend, then tweens them out one after another while a ladder sound plays.
 * DescentDown then animates the character sliding down and walking aside. After that ResetLadder
 * retracts the segments and FireLocation is told the car is free. countSegmentActive and pos are
 * set in LadderActivate, and the tween callbacks, DescentDown and ResetLadder read them later.
 * Init resets everything and plays two sounds in sequence. Process hands control to FireLocation
 * once animetionEnd is set.
 */
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using UnityEngine;
 
public class FireCar : MonoBehaviour
{
    static Animator _animator;

    public bool animetionEnd;

    public SpriteRenderer spriteLader;

    public Transform[] ladders;
    public Transform ladderPos_y;

    private Tweener tween;
    /// <summary>
    /// Target world height that the LadderOpen callbacks compare segment positions against.
    /// </summary>
    private float pos;

    public AudioSource ladder;
    private PlayingSound ladderSound;

    /// <summary>
    /// Segment count chosen by LadderActivate; it sets the descent duration and which segments
    /// ResetLadder retracts.
    /// </summary>
    private int countSegmentActive = 1;

    public Transform GetTransform
    {
        get
        {
            return this.gameObject.transform;
        }
    }

    public void Awake()
    {
        _animator = GetComponent<Animator>();
    }

    /// <summary>
    /// Slides segment 1 along local x only while its world y plus 1.8 is still below the target, so
    /// it stops moving once it reaches the window.
    /// </summary>
    void LadderOpen_1etap(float val)
    {
        if (ladders[1].position.y + 1.8f < pos)
        {
            ladders[1].localPosition = Vector2.right * val;
        }
    }
    void LadderOpen_2etap(float val)
    {
        if (ladders[2].position.y + 1.8f < pos)
        {
            ladders[2].localPosition = Vector2.right * val;
        }
    }
    /// <summary>
    /// Segment 0 uses the opposite test and moves while it is still above the target, for windows
    /// lower than one segment.
    /// </summary>
    void LadderOpen_0etap(float val)
    {
        if (ladders[0].position.y + 1.8f > pos)
        {
            ladders[0].localPosition = Vector2.right * val;
        }
    }

    public void LadderActivate(Window window)
    {
        float place_position = window.gameObject.transform.position.y - 0.4f;

        float dist = place_position - 0.4f - ladderPos_y.position.y;

        // Example: a window at y 5 with ladderPos_y at y 0 gives place_position 4.6 and dist 4.2.
        // 4.2 / 1.2 is 3.5, which floors to 3, minus 1 gives 2, so two segments extend. A window
        // at y 3 gives dist 2.2, which gives seg 0, so segment 0 moves to -0.6 instead.
        int seg = Mathf.FloorToInt((dist) / 1.2f) - 1;

        countSegmentActive = seg;
        if (seg == 1)
        {
            ladderSound = AudioController.Play(ladder.clip).Group(StreamGroup.FX).Loop(false).Start();

            pos = place_position;
            DOTween.Kill(tween);
            tween = DOVirtual.Float(0, 1.2f, 1f, LadderOpen_1etap).OnComplete(() => {
                DescentDown(window);
                ladderSound.Stop();
            });
        }
        if (seg >= 2)
        {
            pos = place_position;
            ladderSound = AudioController.Play(ladder.clip).Group(StreamGroup.FX).Loop(false).Start();

            DOTween.Kill(tween);
            // With two or more segments, segment 2 starts only when segment 1's one-second tween
            // completes; any higher count still uses just these two segments.
            tween = DOVirtual.Float(0, 1.2f, 1f, LadderOpen_1etap).OnComplete(() => {

                DOTween.Kill(tween);
                tween = DOVirtual.Float(0, 1.2f, 1f, LadderOpen_2etap).OnComplete(() =>
                {
                    DescentDown(window);
                    ladderSound.Stop();
                });
            });
        }
        if (seg < 1)
        {
            pos = place_position;
            ladderSound = AudioController.Play(ladder.clip).Group(StreamGroup.FX).Loop(false).Start();

            DOTween.Kill(tween);
            tween = DOVirtual.Float(0, -0.6f, 1f, LadderOpen_0etap).OnComplete(() =>
            {
                DescentDown(window);
                ladderSound.Stop();
            });
        }
    }

    void DescentDown(Window window)
    {
        window.PersonageAnimation.state.SetAnimation(0, "Les", true);
        window.PersonageAnimation.gameObject.transform.localPosition += Vector3.forward * -5;
        // The slide takes countSegmentActive + 2 seconds, for example 4 seconds for two segments.
        window.PersonageTransform.DOMoveY(ladderPos_y.position.y + 0.2f, countSegmentActive + 2).OnComplete(() =>
        {

            window.PersonageAnimation.state.SetAnimation(0, "Happy", true);

            // Lands the character a random 0.5 to 1.5 units left of the ladder base, at a fixed y
            // of -3.2.
            float offset = Random.Range(0.5f, 1.5f);
            var vec = new Vector2(ladderPos_y.position.x - offset, -3.2f);
            window.PersonageTransform.DOMove(vec, 1.3f).SetEase(Ease.InOutExpo).OnComplete(() =>
            {
                FireLocation.Instance.CarIsOccupied = false;
                ResetLadder();
                FireLocation.Instance.AddAchievement(true);
            });
        });
    }

    /// <summary>
    /// Uses the same three branches as LadderActivate, so only the segments that were extended are
    /// retracted.
    /// </summary>
    void ResetLadder()
    {
        if (countSegmentActive < 1)
        {
            ladders[0].DOLocalMoveX(0, 0.5f);
        }
        if (countSegmentActive == 1)
        {
            ladders[1].DOLocalMoveX(0, 0.5f);
        }
        if (countSegmentActive >= 2)
        {
            ladders[1].DOLocalMoveX(0, 0.5f);
            ladders[2].DOLocalMoveX(0, 0.5f);
        }
    }

    /// <summary>
    /// Rotates the ladder base back to zero over 2 seconds, then moves the car to x -2.5 over 3
    /// seconds.
    /// </summary>
    public void EndAnimationCar()
    {
        ladderPos_y.DORotate(new Vector3(0f, 0f, 0), 2f).OnComplete(() =>
        {
            gameObject.transform.DOMoveX(-2.5f, 3f);
        });
    }
    public void Init()
    {
        ladders[0].localPosition = Vector2.zero;
        ladders[1].localPosition = Vector2.zero;
        ladders[2].localPosition = Vector2.zero;
        _animator.enabled = true;

        animetionEnd = false;
        pos = 0;

        countSegmentActive = 1;

        // PlaySound returns a length that is used to start the second sound 0.5 seconds after the
        // first one.
        float time = AudioController.PlaySound("hp-25");
        DOVirtual.DelayedCall(time + 0.5f, () => { AudioController.PlaySound("hp-26"); });
    }

    public void Process()
    {
        // Once animetionEnd is set, the animator is turned off and FireLocation.Start is raised;
        // this repeats on every later call.
        if (animetionEnd)
        {
            _animator.enabled = false;

            FireLocation.Instance.Start = true;
        }
    }
}
