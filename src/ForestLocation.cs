/*
 * Scene controller whose Init, Release and Process do nothing; it registers itself as the
 * singleton and returns to the menu scene on Escape.
 */
using UnityEngine;
using DG.Tweening;

public class ForestLocation : BaseController {
    public static ForestLocation Instance;

    void Awake()
    {
        Instance = this;
    }

    public override void Init()
    {


    }

    public override void Release()
    {


    }

    public override void Process()
    {
        
    }

    public override void OnEsc() {
        GameManager.Instance.LayoutTransition(GameManager.Scenes.Menu);
    }
}
