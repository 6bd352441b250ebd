/*
 * Shows the end-of-round results. Init parks the table above the screen and shrinks the medals.
 * Activate writes the fire and personage counts and plays a win or a plain fanfare. It then runs a
 * chain of tweens that slides the table in, pops both counters and reveals the medals one after
 * another.
 */
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using UnityEngine;
using UnityEngine.UI;

public class TableFinish : MonoBehaviour {
    public Transform tableTransform;
    public Text countFire, countPersone;
    public Transform countF_ob, countP_ob;
    public GameObject btn;
    public Transform[] medals;

    public GameObject spine;

    public AudioSource fanfar, fanfarNot;
    PlayingSound fanfarSound;
    PlayingSound fanfarNotSound;
    public AudioClip din;
    PlayingSound dinSound;

    int countMedal;

    public void Init() {
        spine.SetActive(false);
        tableTransform.position = new Vector3(0, 8, -5);
        for (int i = 0; i < medals.Length; i++) {
            medals[i].localScale = Vector2.zero;
        }
    }

    public void Activate(int countF, int countP) {
        countFire.text = "x" + countF.ToString();
        countPersone.text = "x" + countP.ToString();
        countF_ob.localScale = Vector2.zero;
        countP_ob.localScale = Vector2.zero;

        // Six or more rescued personages show the spine object and play the fanfar clip; fewer
        // play fanfarNot.
        if (countP >= 6) {
            spine.SetActive(true);
            fanfarNotSound = AudioControllerBase.Play(fanfar.clip).Group(StreamGroup.FX).Loop(false).Start();
        }
        else {
            fanfarNotSound = AudioControllerBase.Play(fanfarNot.clip).Group(StreamGroup.FX).Loop(false).Start();
        }

        // Each step starts in the previous tween's OnComplete, so the counters and medals appear
        // strictly in order.
        tableTransform.DOMoveY(0f, 1.0f).OnComplete(delegate {
            countF_ob.DOScale(new Vector2(0.013f, 0.013f), 0.3f).SetEase(Ease.OutBack).OnComplete(delegate {
                countP_ob.DOScale(new Vector2(0.013f, 0.013f), 0.3f).SetEase(Ease.OutBack).OnComplete(delegate {
                    // The medals build on each other. The first needs a count of exactly 6, the
                    // second at least 4 (always met once the first shows), and the third needs
                    // both counts at 6. Example: 6 fires and 3 personages give medals 0 and 1
                    // only.
                    if ((countP == 6 || countF == 6)) {
                        medals[0].DOScale(Vector2.one, 0.2f).SetEase(Ease.OutBack).OnComplete(delegate {
                            dinSound = AudioControllerBase.Play(din).Group(StreamGroup.FX).Loop(false).Start();
                            if (countP >= 4 || countF >= 4) {
                                medals[1].DOScale(Vector2.one, 0.3f).SetEase(Ease.OutBack).OnComplete(delegate {
                                    dinSound = AudioControllerBase.Play(din).Group(StreamGroup.FX).Loop(false).Start();
                                    if (countF == 6 && countP == 6) {
                                        medals[2].DOScale(Vector2.one, 0.5f).SetEase(Ease.OutBack).OnComplete(delegate {
                                            dinSound = AudioControllerBase.Play(din).Group(StreamGroup.FX).Loop(false).Start();
                                        });
                                    }
                                });
                            }
                        });
                    }
                });
            });
        });
    }
}
