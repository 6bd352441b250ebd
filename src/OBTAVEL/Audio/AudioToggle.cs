/*
 * Settings toggle bound to the sound-effect mute state or to vibration. A toggle of type Music, or
 * of type Vibro on a platform Vibration does not allow, deactivates itself in Awake instead of
 * initialising.
 */
using UnityEngine;

namespace OBTAVEL.Audio
{
	[AddComponentMenu("Audio/Audio Toggle", 100)]
	public class AudioToggle : ToggleButton
	{
		public enum Toggles
		{
			Music,
			Sounds,
			Vibro
		}

		public AudioToggle.Toggles ToggleType;

		private bool active;

		protected override void Awake()
		{
			if (ToggleType == AudioToggle.Toggles.Music || (ToggleType == AudioToggle.Toggles.Vibro && !Vibration.IsAllowPlatform(Application.platform)))
			{
				gameObject.SetActive(false);
			}
			else
			{
				base.Awake();
			}
		}

		private void OnEnable()
		{
			SetValues();
		}

		private void SetValues()
		{
			// active stays false while the stored state is applied, so OnValueChanged returns
			// early during that time instead of writing the state back.
			active = false;
			bool state = false;
			switch (ToggleType)
			{
				case AudioToggle.Toggles.Music:
					state = AudioController.GetGroup(StreamGroup.MUSIC).IsMuted();
					break;
				case AudioToggle.Toggles.Sounds:
					state = AudioController.GetGroup(StreamGroup.FX).IsMuted();
					break;
				case AudioToggle.Toggles.Vibro:
					state = !OBTAVEL.Vibration.IsEnabled();
					break;
			}
			this.SetToggle(state);
			this.active = true;
		}

		/// <summary>
		/// param true means off: Sounds mutes all streams and Vibro disables vibration, with the
		/// second argument set to true in both calls.
		/// </summary>
		protected override void OnValueChanged(bool param)
		{
			if (!this.active)
			{
				return;
			}

			switch (ToggleType)
			{
				case AudioToggle.Toggles.Sounds:
					AudioControllerBase.MuteAllStreams(param, true);
					break;
				case AudioToggle.Toggles.Vibro:
					OBTAVEL.Vibration.SetEnabled(!param, true);
					break;
			}
		}
	}
}
