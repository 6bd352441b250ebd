/*
 * Base component that keeps something in step with the ad banner. When it is enabled, when ads are
 * enabled, or when the banner is shown, hidden or refreshed, it reads the banner size in pixels
 * and the banner position from ManagerGoogle. It then passes them to BannerUpdated, which
 * subclasses override; the base version does nothing.
 */
using UnityEngine;

using OBTAVEL;

namespace OBTAVEL.ADS
{
	public abstract class BannerListener : MonoBehaviour
	{
		[ContextMenu("UpdateBanner")]
		protected void UpdateBannerPanel()
		{
			this.BannerUpdated(ManagerGoogle.GetBannerSizeInPX(), GetAnchor(ManagerGoogle.GetAdPos()));
		}

		protected virtual void BannerUpdated(Vector2 sz, Vector2 anchor)
		{
		}

		protected virtual void OnEnable()
		{
			UpdateBannerPanel();
			// Each subscription here is removed in OnDisable, so a disabled listener gets no
			// banner events.
			ManagerGoogle.OnAdsEnabled += HandleAdsEnabled;
			AdsInterop.OnHideBannerAd += UpdateBannerPanel;
			AdsInterop.OnShowBannerAd += HandleShowBanner;
			AdsInterop.OnRefreshBannerAd += HandleRefreshBanner;
		}

		protected virtual void OnDisable()
		{
			ManagerGoogle.OnAdsEnabled -= HandleAdsEnabled;
			AdsInterop.OnHideBannerAd -= UpdateBannerPanel;
			AdsInterop.OnShowBannerAd -= HandleShowBanner;
			AdsInterop.OnRefreshBannerAd -= HandleRefreshBanner;
		}

		private void HandleAdsEnabled(bool param)
		{
			UpdateBannerPanel();
		}

		private void HandleShowBanner(bool param)
		{
			UpdateBannerPanel();
		}

		private void HandleRefreshBanner(AdPosition pos, AdSize size)
		{
			UpdateBannerPanel();
		}

		/// <summary>
		/// Maps a banner position to a normalized screen anchor, with (0,0) at bottom-left and
		/// (1,1) at top-right. For example, TOP_RIGHT gives (1,1), and any unlisted position gives
		/// (0,0).
		/// </summary>
		private Vector2 GetAnchor(AdPosition ad_position)
		{
			Vector2 result = Vector2.zero;
			switch (ad_position)
			{
				case AdPosition.BOTTOM_CENTER:
					result = new Vector2(0.5f, 0f);
					break;
				case AdPosition.TOP_CENTER:
					result = new Vector2(0.5f, 1f);
					break;
				case AdPosition.BOTTOM_LEFT:
					result = new Vector2(0f, 0f);
					break;
				case AdPosition.BOTTOM_RIGHT:
					result = new Vector2(1f, 0f);
					break;
				case AdPosition.TOP_LEFT:
					result = new Vector2(0f, 1f);
					break;
				case AdPosition.TOP_RIGHT:
					result = new Vector2(1f, 1f);
					break;
				case AdPosition.CENTER:
					result = new Vector2(0.5f, 0.5f);
					break;
				case AdPosition.LEFT_CENTER:
					result = new Vector2(0f, 0.5f);
					break;
				case AdPosition.RIGHT_CENTER:
					result = new Vector2(1f, 0.5f);
					break;
			}
			return result;
		}
	}
}
