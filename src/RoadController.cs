/*
 * Plays one voice clip when the scene starts.
 */
using UnityEngine;
using OBTAVEL;
using DG.Tweening;

public class RoadController : MonoBehaviour
{   
    private void Start()
    {
        AudioController.PlaySound("hp-19", StreamGroup.VOICE);
    }
}
