/*
 * Runs the road mini-game. A ring of road segments scrolls left under the car, and each segment
 * that leaves the screen is moved to the back and refilled with random objects. CarController
 * reports what it hits, and each kind changes speed, plays an animation or fills the water gauge.
 * A hole can crash the car, which stops the road until the pump is worked and PumpDeactive gives
 * control back. Awake sets the singleton and the screen measures, and Init must run before
 * Process, since it kills all tweens, resets state and lays out the segments.
 */
using UnityEngine;
using OBTAVEL;
using DG.Tweening;
using OBTAVEL.Audio;

public class RoadLocation : BaseController
{
    public static RoadLocation Instance;
    
    [Header("=== Variables ===")]
    public float statRoadSpeed;
    public float maxRoadSpeed;
    public float speedRoad;

    [Header("=== VariablesAndObjects_road ===")]
    public float[] linesRoadObstacles_y;
    public RoadSegment[] roadSegments;
    
    public GameObject[] obstaclePrefabs;
    public GameObject[] facilitationObjectPrefabs;
    
    [Header("=== VariablesAndObjects_car ===")]
    public float[] linesRoadCar_y;
    public CarController car;    
    public Transform carTransform;

    public CarAnimationsController _animator_car;

    [Header("=== Visual_FX ===")]
    public GameObject[] FX;    

    [Header("=== Interface ===")]
    public GameObject interfaceBtn;
    public Camera _camera;
    public Transform tableTimeIsOver;
    public GameObject btnNextLocation;
    public PauseModule tablePause;

    public Transform timerObTr;
    public Transform IndObTr;

    public Timer timer;
    public IndecatorWater IndWater;

    public GameObject pump;

    private int numSelectionSegment;

    private Tween callBack;

    private Tweener tweenSpeed;

    /// <summary>
    /// Chance that a spawned object comes from facilitationObjectPrefabs instead of
    /// obstaclePrefabs; 0.3 gives about three in ten.
    /// </summary>
    private float randomKoef = 0.3f;
    /// <summary>
    /// Car lane index, kept between 0 and 3 by ChekLineRoadCar, so linesRoadCar_y needs at least
    /// four entries.
    /// </summary>
    private int numSelectLine = 1;

    /// <summary>
    /// False from a crash until the car has moved back after the repair; lane changes are ignored
    /// meanwhile.
    /// </summary>
    private bool control = true;

    private bool startGameProcess;
    private bool finish;
    private bool pause;
    private bool createObstacles;

    public AudioSource music;
    public AudioSource engine;
    public AudioSource fanfar;
    public AudioSource fanfar_not;

    public AudioClip crash_SFX;
    public AudioClip crash2_SFX;

    /// <summary>
    /// World x of the screen's left edge: camera x minus aspect times orthographic size, the half
    /// width of an orthographic view.
    /// </summary>
    private float cam_left_border;
    private float half_width = -1;

    /// <summary>
    /// crash is true while the car is broken down and blocks lane changes and most obstacle
    /// effects; nextCrash allows the next crash and is set again ten seconds after each repair.
    /// </summary>
    private bool crash;
    private bool nextCrash;

    private int probabilityBucket = 10;

    /// <summary>
    /// Exclusive upper bound for the crash roll in PumpActivate, where only results above 3 crash.
    /// The chance goes 1 in 5 at first, then 4 in 8, then 7 in 11, since each crash adds 3.
    /// </summary>
    private int randomK = 5;
    
    public AlarmBtnController alarm;

    [Header("=== Audio ===")]
    public AudioClip[] clips;

    /// <summary>
    /// Time.time of the last voice prompt; StartProcess sets it, and Process plays a new prompt
    /// once 15 seconds have passed.
    /// </summary>
    public float timerMotivation = 5;

    private void Awake()
    {
        Instance = this;
        cam_left_border = Camera.main.transform.position.x - Camera.main.aspect * Camera.main.orthographicSize;
        // Taken from segment 0's sprite, so every segment is laid out and wrapped as if it had
        // this width.
        half_width = roadSegments[0].GetComponent<SpriteRenderer>().sprite.bounds.size.x * 0.5f;        
    }

    public bool _Pause
    {
        get { return pause; }
        set { pause = value; }
    }

    public void Pause()
    {
        pause = true;
        tablePause.On();        
    }

    public void Resume()
    {        
        tablePause.Off();        
    }

    /// <summary>
    /// A positive numLine moves one step up the lane array and anything else moves one step down.
    /// The car tweens to that lane's y over 0.2 s, and its sprites are re-sorted even when the lane
    /// is already at an end.
    /// </summary>
    public void ChekLineRoadCar(int numLine)
    {
        if (!crash)
        {
            if (control)
            {
                if (numLine > 0)
                {
                    if (numSelectLine < 3)
                    {
                        numSelectLine = numSelectLine + 1;
                        carTransform.DOMoveY(linesRoadCar_y[numSelectLine], 0.2f).SetEase(Ease.OutSine);
                    };
                }
                else if (numSelectLine > 0)
                {
                    numSelectLine = numSelectLine - 1;
                    carTransform.DOMoveY(linesRoadCar_y[numSelectLine], 0.2f).SetEase(Ease.OutSine);
                }
                car.Line(numSelectLine);
            }
        }
    }

    /// <summary>
    /// Places four objects at local x -6, -3, 0 and 3 (a * 3 for a from -2 to 1), each on a random
    /// lane. Nothing is placed until createObstacles is turned on five seconds after Init.
    /// </summary>
    void GeneratorRoads(int numSigment)
    {      
        if (createObstacles)
        {        
            for(int a = -2; a < 2; a++)
            {
                int numLine = UnityEngine.Random.Range(0, linesRoadObstacles_y.Length);                
                float ran = UnityEngine.Random.value;
                // With randomKoef 0.3, a roll of 0.25 picks a helper object and a roll of 0.6
                // picks an obstacle.
                if (ran < randomKoef)
                {
                    roadSegments[numSigment].AddObstacles(Instantiate(facilitationObjectPrefabs[UnityEngine.Random.Range(0, facilitationObjectPrefabs.Length)], Vector2.zero, Quaternion.identity), new Vector2(a * 3, linesRoadObstacles_y[numLine]), numLine);
                }
                else
                {                    
                    roadSegments[numSigment].AddObstacles(Instantiate(obstaclePrefabs[UnityEngine.Random.Range(0, obstaclePrefabs.Length)], Vector2.zero, Quaternion.identity), new Vector2(a * 3, linesRoadObstacles_y[numLine]), numLine);
                }
            }
        }        
    }

    int GetNextSegment(int current)
    {
        // Mathf.Repeat wraps the index: with three segments, 2 becomes 0 here and 0 becomes 2 in
        // GetPreviousSegment.
        return (int)Mathf.Repeat(current + 1, roadSegments.Length);
    }

    int GetPreviousSegment(int current)
    {
        return (int)Mathf.Repeat(current - 1, roadSegments.Length);
    }

    /// <summary>
    /// numSelectionSegment is the leftmost segment. Once its centre is half a width past the
    /// screen's left edge, its right edge is off screen and it can be recycled.
    /// </summary>
    void Looper()
    {              
        for (int i = 0; i < roadSegments.Length; i++)
        {
            roadSegments[i].transform.position += Vector3.right * Time.deltaTime * -1 * speedRoad;                                    
        }
        
        if (roadSegments[numSelectionSegment].transform.position.x < cam_left_border - half_width)
        {
            // Old objects are destroyed first, so GeneratorRoads refills an empty segment.
            roadSegments[numSelectionSegment].Release();

            Vector3 vector = roadSegments[numSelectionSegment].gameObject.transform.position;
            // Moves the segment forward by the whole ring's width less one unit: with half_width 5
            // and three segments, x grows by 30 - 1 = 29.
            vector.x += 2 * half_width * roadSegments.Length - 1;
            roadSegments[numSelectionSegment].gameObject.transform.position = vector;                                   
            
            GeneratorRoads(numSelectionSegment);

            // The next segment in the ring is now the leftmost one.
            numSelectionSegment = GetNextSegment(numSelectionSegment);
        }
    }

    /// <summary>
    /// Setter for speed tweens; writes are dropped while crashed, so a ramp that is still running
    /// cannot restart a stopped road. The crash slowdown uses UpdateSpeed_CR, which always writes.
    /// </summary>
    void UpdateSpeed(float val)
    {
        if (!crash)
        {
            speedRoad = val;
        }        
    }

    void UpdateSpeed_CR(float val)
    {
        speedRoad = val;
    }

    /// <summary>
    /// Plays an obstacle animation and returns the car to state 0 after timeDelay seconds unless it
    /// has crashed. SetUpdate(true) runs the delay on unscaled time, so it still fires while time
    /// is frozen.
    /// </summary>
    void PlayAnimation(int numberAnimation, float timeDelay = 0.5f)
    {
        _animator_car.PlayAnimation(numberAnimation);
        TweenCallback callBackslot = delegate { if (!crash) { _animator_car.PlayAnimation(0); } };

        callBack = DOVirtual.DelayedCall(timeDelay, callBackslot).SetUpdate(true);
    }

    /// <summary>
    /// numType is the Obstacle.roadFacilities value that Obstacle.Finding returns.
    /// </summary>
    public void ReactionToObstacles(int numType, GameObject ObstacleObject)
    {
        switch(numType)
        {
            case (int)Obstacle.roadFacilities.barriers:
                GameObject fxCrash = Instantiate(FX[0], ObstacleObject.transform.position, Quaternion.identity);
                // The effect is parented to segment numSelectionSegment so that it scrolls with
                // the road.
                fxCrash.transform.parent = roadSegments[numSelectionSegment].transform;

                if (!crash)
                {
                    // A barrier drops speed to 1.5 and eases it back to statRoadSpeed over 5 s.
                    // The old speed tween is killed first so that two tweens do not both write
                    // speedRoad.
                    speedRoad = 1.5f;
                    PlayAnimation(1);
                    tweenSpeed.Kill(false);
                    tweenSpeed = DOVirtual.Float(speedRoad, statRoadSpeed, 5, UpdateSpeed);
                }
                AudioController.PlaySound(clips[0], StreamGroup.FX);
                Destroy(ObstacleObject);
                break;
            case (int)Obstacle.roadFacilities.hole:
                if (!crash)
                {
                    // A hole may start a crash, depending on the roll in PumpActivate.
                    PumpActivate();
                    PlayAnimation(2);
                    AudioController.PlaySound(clips[1], StreamGroup.FX);
                }
                break;
            case (int)Obstacle.roadFacilities.pitpuddle:
                GameObject fxCrash2 = Instantiate(FX[1], ObstacleObject.transform.position, Quaternion.identity);
                fxCrash2.transform.parent = roadSegments[numSelectionSegment].transform;
                if (!crash) {
                    PlayAnimation(7);
                }
                        
                // The puddle's effect and sound play even during a crash; only the animation is
                // skipped.
                AudioController.PlaySound(clips[3], StreamGroup.FX);
                break;
            case (int)Obstacle.roadFacilities.bucket:
                if (!crash)
                {
                    // Order 25 draws the bucket above every lane while it flies to the gauge.
                    ObstacleObject.GetComponent<Obstacle>().numSort = 25;
                    ObstacleObject.transform.DOMove(IndObTr.position, 0.5f).OnComplete(() =>
                    {
                        Destroy(ObstacleObject);
                        // Destroy takes effect at the end of the frame, so the position read here
                        // is still valid.
                        Instantiate(FX[2], ObstacleObject.transform.position, Quaternion.identity);
                        // Each bucket adds a tenth to the gauge, and the tenth one leads
                        // IndecatorWater to call End.
                        IndWater.AddWater(1);
                        AudioController.PlaySound(clips[2], StreamGroup.FX);
                    }
                    );
                }                
                break;
            case (int)Obstacle.roadFacilities.accelerator:
                // The animation and sound play even during a crash. Otherwise speed rises to
                // maxRoadSpeed in 0.5 s, then after 0.1 s eases back to statRoadSpeed over 10 s.
                PlayAnimation(3);
                AudioController.PlaySound(clips[4], StreamGroup.FX);
                if (!crash)
                {
                    tweenSpeed.Kill(false);
                    tweenSpeed = DOVirtual.Float(speedRoad, maxRoadSpeed, 0.5f, UpdateSpeed).OnComplete(() =>
                    {
                        if (!crash)
                        {                            
                            // Stored in tweenSpeed so that a later barrier or crash can kill the
                            // slow return.
                            tweenSpeed = DOVirtual.Float(speedRoad, statRoadSpeed, 10, UpdateSpeed).SetDelay(0.1f);
                        }
                    } );
                }
                break;
        }
        
    }    

    void StartProcess()
    {
        timerMotivation = Time.time;
        // Timer and gauge are shifted 3.5 units left, then slide to fixed local x values after 2
        // s, so they end in the same place on every round.
        timerObTr.localPosition += Vector3.right * -3.5f;
        IndObTr.localPosition += Vector3.right * -3.5f;
        timerObTr.DOLocalMoveX(0.33f, 0.5f).SetEase(Ease.OutBack).SetDelay(2);
        IndObTr.DOLocalMoveX(0f, 0.5f).SetEase(Ease.OutBack).SetDelay(2);
        timer.StartTimer();
    }

    public void NextLocation()
    {
        // Drives the car off to x = 10 over 2 s, then switches to the Fire scene.
        carTransform.DOMoveX(10, 2).OnComplete(() => { GameManager.Instance.LayoutTransition(GameManager.Scenes.Fire); });
        btnNextLocation.SetActive(false);
    }

    public void End()
    {
        // The fanfare plays on each call. Because of finish, the voice line and the Next button
        // happen only once, the button appearing after PlaySound's returned value in unscaled
        // seconds.
        AudioController.PlaySound(fanfar.clip, StreamGroup.FX);
        interfaceBtn.SetActive(false);
        createObstacles = false;
        timer.StopTimer();
        if (!finish)
        {
            int numClip = AudioController.PlaySound("hp-23", StreamGroup.VOICE);
            DOVirtual.DelayedCall(numClip, delegate { btnNextLocation.SetActive(true); }).SetUpdate(true);
        }
        finish = true;
    }

    public void GameOver()
    {
        createObstacles = false;
        AudioControllerBase.Pause(true);
        interfaceBtn.SetActive(false);
        // Setting finish stops the voice prompts and keeps Esc from opening the pause panel.
        finish = true;
        AudioController.PlaySound(fanfar_not.clip, StreamGroup.FX);
        // The time-over panel slides in first, and only then does time stop.
        tableTimeIsOver.DOMoveY(0, 0.2f).OnComplete(() => { Time.timeScale = 0; });
    }

    public void PumpActivate()
    {
        int ranBl = UnityEngine.Random.Range(0, randomK);
        // A crash also needs nextCrash and a gauge below 0.75. With a 0.8 gauge, holes never crash
        // the car.
        if ((ranBl > 3) && nextCrash && IndWater.waterCount < 0.75f)
        {
            nextCrash = false;
            _animator_car.PlayAnimationCrash(1);
            crash = true;
            control = false;
            tweenSpeed.Kill(false);
            AudioController.PlaySound(crash_SFX, StreamGroup.FX);
            AudioController.PlaySound(crash2_SFX, StreamGroup.FX);
            // After a crash, the car moves to local y 0.82 and the camera zooms to size 1.3 after
            // 1 s. The road then slows to 0 over 1 s and the pump appears.
            carTransform.DOLocalMoveY(0.82f, 0.8f).SetDelay(0.2f).OnComplete(() => { });
            randomK += 3;
            _camera.DOOrthoSize(1.3f, 1).SetDelay(1).OnComplete(() =>
            {
                // UpdateSpeed_CR is used because UpdateSpeed drops writes while crash is set.
                DOVirtual.Float(speedRoad, 0, 1, UpdateSpeed_CR).SetEase(Ease.OutSine).OnComplete(() => 
                { 
                    speedRoad = 0;
                    pump.SetActive(true); });
            });
        }
    }

    public void PumpDeactive()
    {
        // Clears the current and next segments so that the road restarts without objects right in
        // front of the car.
        roadSegments[numSelectionSegment].Release();
        roadSegments[GetNextSegment(numSelectionSegment)].Release();
        _animator_car.PlayAnimation(0);
        AudioController.PlaySound(fanfar.clip, StreamGroup.FX);
        numSelectLine = 0;
        // crash stays true until this 1 s zoom ends. Until then the 2 s speed ramp below is
        // dropped by UpdateSpeed, so the road starts moving at about half of statRoadSpeed.
        _camera.DOOrthoSize(4, 1).OnComplete(() => {crash = false; });
        numSelectLine = 0;
        DOVirtual.Float(speedRoad, statRoadSpeed, 2, UpdateSpeed).OnComplete(() => 
        {
            
        });        
        // Lane control comes back 2.7 s after the repair, once the car has moved back to local y
        // 0.
        carTransform.DOLocalMoveY(0, 0.7f).SetDelay(2).OnComplete(() => { control = true; });

        TweenCallback callBackslot = delegate { nextCrash = true; ; };

        // Another crash is possible ten unscaled seconds after the repair.
        callBack = DOVirtual.DelayedCall(10, callBackslot).SetUpdate(true);
    }

    public void HidePump()
    {
        pump.SetActive(false);
    }

    public void PlayAnimationCrash(int animID)
    {
        _animator_car.PlayAnimationCrash(animID);
    }

    public override void Init()
    {
        alarm.Init();
        randomK = 5;
        control = true;
        nextCrash = true;
        pump.SetActive(false);
        _camera.orthographicSize = 4;
        crash = false;
        finish = false;

        AudioControllerBase.PlayMusic(music.clip);
        AudioController.PlaySound(engine.clip, StreamGroup.FX, 1, true);
        interfaceBtn.SetActive(true);
        // Kills every tween, including delayed calls left over from an earlier round, before the
        // new ones below are made.
        DOTween.KillAll();
        speedRoad = statRoadSpeed;
        IndWater.Init();
        timer.Init();
        pause = false;
        btnNextLocation.SetActive(false);
        roadSegments[0].Init();
        roadSegments[1].Init();
        _animator_car.Init();
        // The first reset to state 0 waits 2 s instead of the usual 0.5 s.
        PlayAnimation(0, 2);
        tablePause.Init();
        tableTimeIsOver.DOMoveY(7, 0);
        numSelectLine = 1;
        createObstacles = false;

        TweenCallback callBackslot = delegate { createObstacles = true; };

        // Obstacles start spawning five unscaled seconds after Init.
        DOVirtual.DelayedCall(5, callBackslot).SetUpdate(true);

        carTransform.DOMoveY(-0.8f, 0);
        probabilityBucket = 10;
        StartProcess();

        for (int i = 0; i < roadSegments.Length; i++)
        {
            Vector3 vector = roadSegments[i].transform.position;
            // Segment i is centred at the left edge plus half_width * (2i + 1). With edge -9 and
            // half_width 5, the centres are -4, 6 and 16, end to end from the screen's edge.
            vector.x = (cam_left_border + half_width) + half_width * 2 * i;
            roadSegments[i].transform.position = vector;
        }
        // Segment 0 starts as the leftmost one, matching the layout above.
        numSelectionSegment = 0;
    }

    public override void Release()
    {
        _camera.orthographicSize = 4;
        // Destroys the objects on segments 0 and 1, hides both panels and puts the car back at x =
        // -1.67.
        roadSegments[0].Release();
        roadSegments[1].Release();
        tablePause.Init();
        tableTimeIsOver.DOMoveY(7, 0);
        carTransform.DOMoveX(-1.67f, 0);
    }

    public override void Process()
    {
        // While paused, scrolling, hit checks and arrow-key lane changes stop; the prompt timer
        // below keeps being checked.
        if (!pause)
        {
            car.Process();
            Looper();
            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                ChekLineRoadCar(1);
            }
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                ChekLineRoadCar(-1);
            }
        }
        if (!finish)
        {
            if ((Time.time - timerMotivation) > 15)
            {
                timerMotivation = Time.time;
                // Appends 0 or 1 to the clip name, since the integer Random.Range excludes its
                // upper bound.
                AudioController.PlaySound("hp-2" + Random.Range(0, 2), StreamGroup.VOICE);
            }
        }
    }

    public override void OnEsc()
    {
        // Esc is ignored while crashed. Otherwise it closes an open pause panel, or opens one if
        // the round has not finished.
        if (crash)
        {
            return;
        }
        if (tablePause.isActive)
        {
            tablePause.Off();
        }
        else
        {
            if (!finish)
            {
                tablePause.On();
            }
        }        
    }
}
