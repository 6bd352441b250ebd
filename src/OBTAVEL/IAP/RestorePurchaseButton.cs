/*
 * Restore button that calls BillingManagerBase.RestoreProducts on click. Outside the iPhone player
 * it deactivates itself in Awake and skips the base Awake.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using OBTAVEL.IAP;


namespace OBTAVEL.IAP
{
	[DisallowMultipleComponent]
	[AddComponentMenu("UI/OBTAVEL/Restore iOS Purchase Button")]
	public class RestorePurchaseButton : OBTAVEL.PointerClickBase
	{
		protected void Awake()
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				base.Awake();
				return;
			}
			this.gameObject.SetActive(false);
		}

		public override void Click(PointerEventData eventData = null)
		{
			BillingManagerBase.RestoreProducts();
		}
	}
}
