/*
 * Runs the fire-rescue round. Init shuffles window codes, skin names and colors, deals them out to
 * houses and windows, and starts the timer and alarm two seconds later. Window taps send the car
 * to a waiting personage, one at a time. Rescues and put-out fires are counted through
 * AddAchievement, which calls Finish once both counts reach six.
 */
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using UnityEngine;

public class FireLocation : BaseController {

    /// <summary>
    /// Assigned in Awake; Window reaches the hose and the effect prefab through it.
    /// </summary>
    public static FireLocation Instance;

    public FireCar car;
    public House[] houses;
    public Hose hose;

    /// <summary>
    /// One code per window, read in order across all houses: 1 is smoke, 2 a personage and 3 fire,
    /// as Window.Init handles them.
    /// </summary>
    public int[] windowParameters;

    public Color32[] colors;
    public string[] nameSkinPersonage;

    private bool carIsOccupied = false;   //подключается ли машина к окну

    void Awake() {
        Instance = this;
    }

    public GameObject PrefabFX {
        get {
            return prefabFxExellent;
        }
    }

    public GameObject prefabFxExellent;
    public PauseModule tablePause;
    public GameObject btnPause;
    int countAnimals;
    int countFire;
    bool start;

    public GameObject carMaket;
    public TableFinish tableFinish;

    public Timer timer;

    [Header("=== Audio ===")]
    public AudioSource music;
    public AudioSource fire, ladder, engine;
    public AudioClip alarm;
    public AudioClip din;

    public bool end;

    PlayingSound engineSound;
    PlayingSound fireSound;
    /// <summary>
    /// Setting end first makes OnEsc stop opening the pause table; the table receives the fire
    /// count first, then the animal count.
    /// </summary>
    public void Finish() {
        end = true;
        timer.StopTimer();
        RateMePlugin.RateMeModule.ShowDialogue(true, false, true);
        tableFinish.Activate(countFire, countAnimals);
        engineSound.Stop();
        fireSound.Stop();
        AudioControllerBase.Release(false);
        btnPause.SetActive(false);
    }

    /// <summary>
    /// The checks below do nothing until the sixth animal. Then, if no fire is out yet, a voice
    /// line plays and the hose slides to x 0. Once six fires are also out, the hose is hidden and
    /// Finish runs after the voice line's delay.
    /// </summary>
    public void AddAchievement(bool animal = false, bool fire = false) {
        AudioController.PlaySound(din);
        if (animal) {
            countAnimals++;
        } if (fire) {
            countFire++;
        }
        if (countAnimals >= 6) {
            car.EndAnimationCar();
            if (countFire == 0) {
                AudioController.PlaySound(new string[] { "hp-27", "hp-28" });
                hose.transform.DOMoveX(0.0f, 1.0f);
            }
            if (countFire >= 6) {
                hose.StopWater();
                hose.gameObject.SetActive(false);
                DOVirtual.DelayedCall(AudioController.PlaySound("hp-24"), delegate {
                    Finish();
                });  
            }
        }
    }
        
    public bool End {
        get {
            return end;
        }
        set {
            end = value;
        }
    }

    public bool Start {
        get {
            return start;
        }
        set {
            start = value;
        }
    }


    public bool CarIsOccupied {
        get {
            return carIsOccupied;
        }
        set {
            carIsOccupied = value;
        }
    }

    //Функции переключения машины
    public void TapToWindow(Window window) {
        // Clearing Personage_t before moving keeps the same window from being picked twice; the
        // car stops 2.9 units right of the window and keeps its own height.
        if (window.Personage_t && !carIsOccupied && start) {
            carIsOccupied = true;
            window.Personage_t = false;
            Vector2 windowPosition = window.gameObject.transform.position;
            car.transform.DOMove(new Vector2(windowPosition.x + 2.9f, car.transform.position.y), 0.5f);
            car.LadderActivate(window);
        }
    }

    //Перемешка интегер массива
    public int[] ShuffleInt(int[] deck) {
        // Swaps each slot with a random slot anywhere in the array, changing it in place and
        // returning that same array.
        for (int i = 0; i < deck.Length; i++) {
            int temp = deck[i];
            int randomIndex = Random.Range(0, deck.Length);
            deck[i] = deck[randomIndex];
            deck[randomIndex] = temp;
        }
        return deck;
    }

    //Перемешка стринг массива
    public string[] ShuffleString(string[] deck) {
        for (int i = 0; i < deck.Length; i++) {
            string temp = deck[i];
            int randomIndex = Random.Range(0, deck.Length);
            deck[i] = deck[randomIndex];
            deck[randomIndex] = temp;
        }
        return deck;
    }

    //Перемешка массива цветов
    public Color32[] ShuffleColor(Color32[] deck) {
        for (int i = 0; i < deck.Length; i++) {
            Color32 temp = deck[i];
            int randomIndex = Random.Range(0, deck.Length);
            deck[i] = deck[randomIndex];
            deck[randomIndex] = temp;
        }
        return deck;
    }

    public override void Init() {
        AudioControllerBase.PlayMusic(music.clip);

        fireSound = AudioControllerBase.Play(fire.clip).Group(StreamGroup.FX).Loop().Start();
        engineSound = AudioControllerBase.Play(engine.clip).Group(StreamGroup.FX).Loop().Start();

        end = false;
        timer.Init();
        tableFinish.Init();

        car.gameObject.SetActive(true);
        carMaket.SetActive(false);
        tablePause.Init();
        countAnimals = 0;
        countFire = 0;
        start = false;
        btnPause.SetActive(true);
        windowParameters = ShuffleInt(windowParameters);
        nameSkinPersonage = ShuffleString(nameSkinPersonage);
        colors = ShuffleColor(colors);

        carIsOccupied = false;
        hose.Init();
        // witerator walks windowParameters over every window of every house, so it needs one entry
        // per window, and colors needs one per house. witerator2 advances only on code 2. Example:
        // codes 3,2,1,2 give skins 0 and 1 to the second and fourth windows.
        int witerator = 0;
        int witerator2 = 0;
        for (int i = 0; i < houses.Length; i++) {
            houses[i].Init(colors[i]);
            for (int j = 0; j < houses[i].windows.Length; j++) {
                houses[i].windows[j].Init(windowParameters[witerator], windowParameters[witerator] == 2 ? nameSkinPersonage[witerator2] : null);
                if (windowParameters[witerator] == 2) {
                    witerator2++;
                }
                witerator++;
            }
        }

        // start stays false from Init, so taps do nothing until Start is set.
        TweenCallback startTimer = delegate () {
            timer.StartTimer();
            AudioController.PlaySound(alarm);
        };
        DOVirtual.DelayedCall(2.0f, startTimer);
        btnPause.SetActive(true);
        car.Init();
    }

    public override void Release() {
        tablePause.Init();
    }
    
    public override void Process() {
        car.Process();
        hose.Process();
    }

    public override void OnEsc() {

        // Escape toggles the pause table, but once the round has ended it can only close it.
        if (tablePause.isActive) {
            tablePause.Off();
        } else if (!end) {
            tablePause.On();
        }
    }
    void CallFinish() {
        Finish();
    }
}
