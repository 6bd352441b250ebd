/*
 * Lets the player drag a water hose. A touch down takes input focus, starts the looping water
 * sound and the particle emission, and while it is held Update moves hoseTransform to the touch
 * point. isDeActive blocks new touches while the pause table shows and after StopWater. Window
 * reads IsActive and PointWater to decide whether water hits its fire.
 */
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using UnityEngine;

public class Hose : InputBase {
    public Transform hoseTransform;
    [SerializeField]
    public Transform pointWater;
    public ParticleSystem[] waterFX;
    /// <summary>
    /// Read by windows; it is true only between ButtonDown and ButtonUp.
    /// </summary>
    bool isActive;
    public bool isDeActive;
    bool dwn;
    Vector3 tmpVector;
    public AudioSource water;
    PlayingSound waterClip;



    public void Init() {
        gameObject.SetActive(true);
        isDeActive = false;
        isActive = false;
        EnableWater(false);
        dwn = false;
        gameObject.transform.position = new Vector3(8, -1, -5);
    }
    public Transform PointWater {
        get {
            return pointWater;
        }
        set {
            pointWater = value;
        }
    }

    public bool IsActive{
        get {
            return isActive;
        }
    }

    void EnableWater(bool value) {
        for (int i = 0; i < waterFX.Length; i++) {
            waterFX[i].enableEmission = value;
        }
    }

    public void StopWater() {
        // waterClip is the handle from ButtonDown. Setting isDeActive then keeps later touches
        // from restarting the water.
        waterClip.Stop();
        EnableWater(false);
        isDeActive = true;
    }

    public void Process() {
    }

    // Update is called once per frame
    void Update() {
        if (dwn) {
            tmpVector = InputManager.Instance.GetDeltaPosition();
            hoseTransform.position = InputManager.Instance.GetTouchPosition();
            transform.DOMoveZ(-5, 0.0f);
        }
     
    }

    public void ButtonUp() {
        dwn = false;
        EnableWater(false);
        isActive = false;
        waterClip.Stop();
    }

    public void ButtonDown() {
        isActive = true;
        
        // dwn keeps a second ButtonDown from starting another looping sound over the first.
        if (!dwn) {
            dwn = true;
            waterClip = AudioControllerBase.Play(water.clip).Group(StreamGroup.FX).Loop().Start();
            EnableWater(true);
        }
    }

    public override bool OnTouchDown(Vector2 point) {
        if (!isDeActive) {
            ChackActive();
            focus = true;
            InputManager.Instance.SetFocus(GetComponent<InputBase>());
            ButtonDown();
        }
        return true;
    }

    public override bool OnTouchUp(Vector2 point) {
        ChackActive();
        if (focus) {
            focus = false;
            InputManager.Instance.RemoveFocus(GetComponent<InputBase>());
            // The water stops only if the finger lifts over the hose's own collider. Lifting
            // elsewhere releases focus, but dwn stays true, so the water keeps running and the
            // hose keeps following.
            if (GetComponent<Collider2D>().OverlapPoint(point)) {
                ButtonUp();
            }
        }
        return true;
    }

    public override bool OnTouchMove(Vector2 point) {
        ChackActive();
        if (focus) {
        }
        return true;
    }



    void PauseShow() {
        isDeActive = true;
    }

    void OnClose() {
        isDeActive = false;
    }
    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the static PauseModule events from
    /// calling a disabled hose.
    /// </summary>
    private void OnEnable() {
        PauseModule.OnShow += PauseShow;
        PauseModule.OnClose += OnClose;
    }
    private void OnDisable() {
        PauseModule.OnShow -= PauseShow;
        PauseModule.OnClose -= OnClose;
    }

    bool ChackActive() {
        if (isDeActive)
        {
            return false;
        }
        return true;
    }
}
