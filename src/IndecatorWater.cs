using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class IndecatorWater : MonoBehaviour
{
    public float waterCount
    {
        get{return notch.fillAmount;}
    }

    public Image notch;
        
    public void Init()
    {        
        notch.fillAmount = 0;
    }

    public void AddWater(float value)
    {        
        // Each unit adds a tenth of the gauge, so ten buckets fill it; End runs from the tween's
        // completion, once the fill reaches 1. A fill still running is completed first, so it
        // adds its whole share.
        DOTween.Kill(notch, true);
        notch.DOFillAmount(notch.fillAmount + (value / 10), 0.2f).OnComplete(() => {if (notch.fillAmount >= 1) { RoadLocation.Instance.End();}});
        
    }
}
