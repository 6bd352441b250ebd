/*
 * Button that opens the URL field with Application.OpenURL on click; the address can be set per
 * instance in the Inspector.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace OBTAVEL
{
	[DisallowMultipleComponent]
	[AddComponentMenu("UI/OBTAVEL/Open URL Button")]
	public class OpenURL : PointerClickBase
	{
		public string URL = "http://www.developer.example/";

		#region PointerClickBase override

		public override void Click(PointerEventData eventData = null)
		{
			Application.OpenURL(URL);
		}
		#endregion
	}
}
