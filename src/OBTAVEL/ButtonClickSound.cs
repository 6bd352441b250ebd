/*
 * Gives feedback on each pointer click by playing the configured click sound, ignoring pause, and
 * a short vibration. The static Play lets other code trigger the same feedback.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace OBTAVEL
{
	[DisallowMultipleComponent]
	[AddComponentMenu("Audio/Click Sound", 100)]
	public class ButtonClickSound : MonoBehaviour, IPointerClickHandler
	{
		public static void Play()
		{
			OBTAVEL.Audio.AudioControllerBase.Play(OBTAVELSettings.settings.click_btn_sound).IgnorePause(true).Start();
			Vibration.Vibrate(20);
		}

		void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
		{
			ButtonClickSound.Play();
		}
	}
}
