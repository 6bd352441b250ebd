using UnityEngine;

public class MenuController : BaseController
{
    public static MenuController Instance;

    public GameObject exitDialogue;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Shows the exit dialogue, or hides it when it is shown.
    /// </summary>
    public void ShowExitDialogue()
    {
        exitDialogue.SetActive(!exitDialogue.activeSelf);
    }

    public override void OnEsc()
    {
        ShowExitDialogue();
    }
}
