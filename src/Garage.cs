/*
 * Drives the garage scene. Init starts the music, resets the animation and the map, then starts
 * the alarm a second later. GoToNextLocation plays the closing sequence and then moves to the road
 * scene. Both use DOTween delayed callbacks, so timing runs on tween time rather than in Process,
 * which is empty. The static Instance is set in Awake and is what MapController calls once a fire
 * point is chosen.
 */
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using UnityEngine;

public class Garage : BaseController
{
	public static Garage Instance;

	public AnimationControllerGarage animationController;
	public GameObject btnMenu;

	private bool isTransition = false;

	public AudioSource animationDog;
	public AudioSource music;
	public AudioSource alarm;

	private PlayingSound alarmSound;
	private PlayingSound animationDogSound;

	private void Awake()
	{
		Instance = this;
	}

	#region Alarm
	private void StartAlarm(float delay)
	{
		TweenCallback bg = delegate
		{
			animationController.GetAlarmAnimation("On", true);
			MapController.Instance.MapFonAlarm.SetActive(true);

			alarmSound = AudioController.Play(alarm.clip).Group(StreamGroup.FX).Loop(true).Start();
		};

		DOVirtual.DelayedCall(delay, bg);
	}

	#endregion

	#region Transition

	public void GoToNextLocation()
	{
		// Set first so OnEsc cannot leave for the menu while the sequence runs; Init clears it
		// again.
		isTransition = true;
		btnMenu.SetActive(false);
		// isEnd true leaves the map collider disabled when the close tween ends.
		MapController.Instance.CloseMap(true);

		TweenCallback bg = delegate
		{
			animationDogSound = AudioController.Play(animationDog.clip).Group(StreamGroup.FX).Loop(false).Start();

			animationController.GetCarAndDogAnimation("MainAnimation", false);

			TweenCallback bk = delegate
			{
				GameManager.Instance.LayoutTransition(GameManager.Scenes.Road);
			};

			// Runs 5 s after the dog animation starts, so the road scene loads about 6 s after
			// GoToNextLocation is called.
			DOVirtual.DelayedCall(5f, bk);
		};

		DOVirtual.DelayedCall(1f, bg);
	}
	#endregion

	#region BaseController
	public override void Init()
	{
		AudioController.PlayMusic(music.clip);
		isTransition = false;
		btnMenu.SetActive(true);
		animationController.Init();
		MapController.Instance.Init();

		StartAlarm(1f);
	}

	public override void Release()
	{
		animationController.Init();
		MapController.Instance.Release();
	}

	public override void Process()
	{

	}

	public override void OnEsc()
	{
		if (!isTransition)
		{
			GameManager.Instance.LayoutTransition(GameManager.Scenes.Menu);
		}
	}
	#endregion
}
