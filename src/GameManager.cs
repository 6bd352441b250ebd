using System;
using OBTAVEL;
using UnityEngine;

/// <summary>
/// Switches the layouts of the game's one scene; the current layout's controller gets Process
/// every frame and Back through OnEsc.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    public enum Scenes
    {
        Menu, Garage, Road, Fire, ChoiceApparatus, Forest
    }

    [Serializable]
    public class Layout
    {
        public Scenes scene;
        public BaseController controller;
        public bool bannerVisible;
        public AdPosition bannerPosition;

        public Action OnEsc
        {
            get { return controller.OnEsc; }
        }
    }

    public Layout[] layouts;

    public Layout gLayout { get; private set; }

    private void Awake()
    {
        Instance = this;
        for (int i = 0; i < layouts.Length; i++)
        {
            layouts[i].controller.self.SetActive(false);
        }
    }

    void Start()
    {
        LayoutTransition(Scenes.Menu);
    }

    /// <summary>
    /// Goes through the fade service: the old layout is released and hidden, the new one shown and
    /// initialised.
    /// </summary>
    public void LayoutTransition(Scenes scene)
    {
        ServiceFade.ChangeScene(scene.ToString(), delegate
        {
            if (gLayout != null)
            {
                gLayout.controller.Release();
                gLayout.controller.self.SetActive(false);
            }
            gLayout = Array.Find(layouts, layout => layout.scene == scene);
            gLayout.controller.self.SetActive(true);
            gLayout.controller.Init();
        });
    }

    void Update()
    {
        if (gLayout == null)
        {
            return;
        }
        gLayout.controller.Process();
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            gLayout.OnEsc();
        }
    }

    public bool IsBannerVisibleForCurrent()
    {
        return gLayout.bannerVisible;
    }

    public AdPosition GetBannerPositionForTarget()
    {
        return gLayout.bannerPosition;
    }
}
