/*
 * Button that buys one product on click and shows or hides itself according to that product's
 * state. For SKU_ADMOB it follows ManagerGoogle.OnAdsEnabled and IsAdmobEnabled. For any other
 * product it starts visible only if that product is already purchased, then reacts to purchase
 * success and cancel events for non-consumable products. Subscriptions are made in Start and
 * removed in OnDestroy.
 */
using OBTAVEL.IAP;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;

namespace OBTAVEL.IAP
{
	[DisallowMultipleComponent]
	[AddComponentMenu("UI/OBTAVEL/Purchase Button")]
	public class PurchaseButton : OBTAVEL.PointerClickBase
	{
		[FormerlySerializedAsAttribute("product")]
		[SerializeField]
		private Products productName = Products.SKU_ADMOB;

		public Products product
		{
			get
			{
				return this.productName;
			}
			set
			{
				if (this.productName == value)
				{
					return;
				}
				// Unsubscribe must run before the field changes, because it picks which events to
				// detach by the current product.
				this.Unsubscribe();
				this.productName = value;
				this.Subscribe();
				this.EnableObject();
			}
		}

		protected void Start()
		{
			this.Subscribe();
			this.EnableObject();
		}

		protected void OnDestroy()
		{
			this.Unsubscribe();
		}

		public override void Click(PointerEventData eventData = null)
		{
			BillingManagerBase.Purchase(product.ToString());
		}

		private void Subscribe()
		{
			if (productName == Products.SKU_ADMOB)
			{
				// The event passes a bool, so this binds to EnableObject(bool) and the button's
				// active state takes the event's value directly.
				ManagerGoogle.OnAdsEnabled += EnableObject;
			}
			else
			{
				BillingManagerBase.OnPurchaseSucceded += OnPurchaseSucceded;
				BillingManagerBase.OnPurchaseCanceled += OnPurchaseCancelled;
			}
		}

		private void Unsubscribe()
		{
			if (productName == Products.SKU_ADMOB)
			{
				ManagerGoogle.OnAdsEnabled -= EnableObject;
			}
			else
			{
				BillingManagerBase.OnPurchaseSucceded -= OnPurchaseSucceded;
				BillingManagerBase.OnPurchaseCanceled -= OnPurchaseCancelled;
			}
		}

		#region Override Functions
		private void EnableObject()
		{
			bool visible = false;
			if (this.product == Products.SKU_ADMOB)
			{
				// On any other platform the ad product button stays hidden.
				if (Application.isEditor || Application.isMobilePlatform)
				{
					visible = ManagerGoogle.IsAdmobEnabled();
				}
			}
			else
			{
				visible = BillingManager.IsProductPurchased(productName);
			}
			EnableObject(visible);
		}
		#endregion Override Functions

		private void EnableObject(bool enabled)
		{
			base.gameObject.SetActive(enabled);
		}
		private void EnableObject(ProductProperties prop, bool enable)
		{
			if (prop == product && prop.type == ProductType.NON_CONSUMABLE)
			{
				EnableObject(enable);
			}
		}
		private void OnPurchaseSucceded(ProductProperties prop)
		{
			this.EnableObject(prop, false);
		}
		private void OnPurchaseCancelled(ProductProperties prop)
		{
			this.EnableObject(prop, true);
		}
	}
}
