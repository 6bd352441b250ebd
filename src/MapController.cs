/*
 * Manages the garage map. It moves and scales the map object between two fixed position and scale
 * pairs, shows a pointer, and lets one fire point be chosen. Init shuffles the fire points, turns
 * on one or two of them and disables their colliders. OpenMap enables those colliders once its 1 s
 * zoom finishes. ActivateFirePoint disables them again, moves the pointer to the chosen point and
 * hands control to Garage.GoToNextLocation, which calls CloseMap with isEnd true.
 */
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using UnityEngine;

public class MapController : MonoBehaviour
{
	public static MapController Instance;

	public Transform mapObject;
	public Transform pointer;
	public FirePoint[] firePoints;
	public BoxCollider2D colliderMap;
	public GameObject btnBack;

	public GameObject mapFonAlarm;

	private Vector3 map_start_position = new Vector3(0.69f, 2.32f, 0f);
	private Vector3 map_start_scale = new Vector3(0.3f, 0.3f, 0.3f);

	private Vector3 map_end_scale = new Vector3(0.65f, 0.65f, 0.65f);
	private Vector3 map_end_position = new Vector3(0f, 1f, 0f);

	public AudioClip focus;

	private void Awake()
	{
		Instance = this;
	}

	public GameObject MapFonAlarm { get => mapFonAlarm; }

	public Transform GetTransform { get { return mapObject.gameObject.transform; } }

	#region FirePoint
	private void FirePointColliders(bool value)
	{
		for (int i = 0; i < firePoints.Length; i++)
		{
			firePoints[i].Collider(value);
		}
	}

	#endregion
	public void Init()
	{
		firePoints = ShufflePoint(firePoints);
		CreatePoint();
		FirePointColliders(false);

		pointer.localPosition = new Vector2(-6.9f, -3.8f);
		mapObject.localPosition = map_start_position;
		mapObject.localScale = map_start_scale;
		btnBack.SetActive(false);
		pointer.gameObject.SetActive(false);
		colliderMap.enabled = true;
		mapFonAlarm.SetActive(false);
	}

	public void Release()
	{
		// Deactivates every fire point, including those CreatePoint turned on, so an Init after
		// Release starts with none active.
		for (int i = 0; i < firePoints.Length; i++)
		{
			firePoints[i].gameObject.SetActive(false);
		}
	}

	public FirePoint[] ShufflePoint(FirePoint[] deck)
	{
		for (int n = 0; n < deck.Length; n++)
		{
			var temp = deck[n];
			int randomIndex = UnityEngine.Random.Range(0, deck.Length);
			deck[n] = deck[randomIndex];
			deck[randomIndex] = temp;
		}

		// Renumbering after the shuffle keeps each point's Number equal to its array index, so a
		// Number can be used as an index into firePoints.
		for (int n = 0; n < deck.Length; n++)
		{
			deck[n].Number = n;
		}

		return deck;
	}

	private void CreatePoint()
	{
		// Integer Random.Range excludes the upper bound, so num is 1 or 2, and only firePoints[0],
		// or firePoints[0] and [1], are switched on.
		int num = Random.Range(1, 3);

		for (int i = 0; i < num; i++)
		{
			firePoints[i].gameObject.SetActive(true);
		}
	}

	public void ActivateFirePoint(int num)
	{
		// Colliders go off first so no other fire point can be hit while the pointer is still
		// moving.
		FirePointColliders(false);
		AudioController
				.Play(focus)
				.Group(StreamGroup.FX)
				.Loop(false)
				.Start();
		pointer.DOMove(firePoints[num].GetTransform.position, 0.5f).OnComplete(delegate
		{
			Garage.Instance.GoToNextLocation();
		});
	}

	#region Map Open Close

	public void OpenMap()
	{
		btnBack.SetActive(true);
		// The map's own collider stays off while the map is open; CloseMap turns it back on unless
		// isEnd is set.
		colliderMap.enabled = false;
		// Starts at zero scale so the back button grows in with the bounce ease after the zoom
		// ends.
		btnBack.transform.localScale = Vector2.zero;

		mapObject.DOScale(map_end_scale, 1f);
		mapObject.DOMove(map_end_position, 1f).OnComplete(delegate
		{
			pointer.gameObject.SetActive(true);
			btnBack.transform.DOScale(new Vector2(0.8f, 1f), 0.5f).SetEase(Ease.InOutBounce);
			AudioController
				.Play(focus)
				.Group(StreamGroup.FX)
				.Loop(false)
				.Start();

			FirePointColliders(true);
			pointer.position = new Vector2(-8f, -5f);
		});
	}

	public void CloseMap(bool isEnd = false)
	{
		btnBack.SetActive(false);
		pointer.gameObject.SetActive(false);
		mapObject.DOScale(map_start_scale, 1f);
		mapObject.DOMove(map_start_position, 1f).OnComplete(delegate
		{
			if (!isEnd)
			{
				colliderMap.enabled = true;
			}

			pointer.localPosition = new Vector2(-6.9f, -3.8f);
		});
	}

	#endregion
}
