/*
 * Subclasses of SettingsPanel and SlidingPanel that each add a LinkerWarning field and are hidden
 * from the component menu.
 */
namespace OBTAVEL.Linker
{
	[UnityEngine.AddComponentMenu("")]
	public class SettingsPanel : OBTAVEL.SettingsPanel
	{
		public LinkerWarning lm;
	}
}
namespace OBTAVEL.Linker
{
	[UnityEngine.AddComponentMenu("")]
	public class SlidingPanel : OBTAVEL.Localization.SlidingPanel
	{
		public LinkerWarning lm;
	}
}
