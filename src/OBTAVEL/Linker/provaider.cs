/*
 * Subclasses of CanvasBlocker, DialoguePanel, LangButton and LangToggle in the Linker namespace.
 * Each only adds a LinkerWarning field and passes an empty name to AddComponentMenu, which keeps
 * it out of the Add Component menu.
 */
namespace OBTAVEL.Linker
{
	[UnityEngine.AddComponentMenu("")]
	public class CanvasBlocker : OBTAVEL.CanvasBlocker
	{
		public LinkerWarning lm;
	}
}

namespace OBTAVEL.Linker
{
	[UnityEngine.AddComponentMenu("")]
	public class DialoguePanel : OBTAVEL.DialoguePanel
	{
		public LinkerWarning lm;
	}
}
namespace OBTAVEL.Linker
{
	[UnityEngine.AddComponentMenu("")]
	public class LangButton : OBTAVEL.Localization.LangButton
	{
		public LinkerWarning lm;
	}
}
namespace OBTAVEL.Linker
{
	[UnityEngine.AddComponentMenu("")]
	public class LangToggle : OBTAVEL.Localization.LangToggle
	{
		public LinkerWarning lm;
	}
}
