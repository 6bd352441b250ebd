using OBTAVEL;
using OBTAVEL.Audio;
using UnityEngine;

/// <summary>
/// The road's siren: the alarm button switches a looping siren on and off.
/// </summary>
public class AlarmBtnController : MonoBehaviour
{
    public AudioClip siren;

    private PlayingSound sirenSound;

    public void Init()
    {
        Switch(false);
    }

    public void Switch()
    {
        Switch(sirenSound == null);
    }

    private void Switch(bool on)
    {
        if (sirenSound != null)
        {
            sirenSound.Stop();
            sirenSound = null;
        }
        if (on)
        {
            sirenSound = AudioController.Play(siren).Group(StreamGroup.FX).Loop(true).Start();
        }
    }
}
