/*
 * Adds a LinkerWarning field to OBTAVEL.QuitMenu and hides it from the component menu.
 */
namespace OBTAVEL.Linker
{
	[UnityEngine.AddComponentMenu("")]
	public class QuitMenu : OBTAVEL.QuitMenu
	{
		public LinkerWarning lm;
	}
}
