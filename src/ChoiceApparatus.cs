/*
 * Registers itself as the static Instance on Awake. Its lifecycle hooks are empty, and Esc takes
 * the game back to the Menu scene.
 */
using UnityEngine;

public class ChoiceApparatus : BaseController
{
    public static ChoiceApparatus Instance;

    private void Awake()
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

    public override void OnEsc()
    {
        GameManager.Instance.LayoutTransition(GameManager.Scenes.Menu);
    }
}
