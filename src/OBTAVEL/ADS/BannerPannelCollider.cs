/*
 * Fits a BoxCollider2D over the banner area in world space whenever BannerListener reports a
 * change.
 */
using UnityEngine;

namespace OBTAVEL.ADS
{
	[RequireComponent(typeof(BoxCollider2D))]
	[AddComponentMenu("Physics 2D/Banner Collider 2D", 100)]
	public class BannerPannelCollider : BannerListener
	{
		#region MonoBehaviour
		private BoxCollider2D collider2d;
		private Camera mainCamera;
		public float margin = 0.2f;

		private void Awake()
		{
			this.collider2d = base.GetComponent<BoxCollider2D>();
			// Falls back to any camera in the scene when none is tagged main. With no camera at
			// all, the collider gets zero size at the world origin.
			this.mainCamera = Camera.main;
			if (!this.mainCamera)
			{
				this.mainCamera = FindObjectOfType<Camera>();
			}
		}

		protected override void BannerUpdated(Vector2 sz, Vector2 anchor)
		{
			if (this.collider2d != null)
			{
				Vector2 size = Vector2.zero;
				Vector2 position = Vector2.zero;
				if (this.mainCamera)
				{
					Vector2 sizeCorner = this.mainCamera.ScreenToWorldPoint(sz);
					Vector2 origin = this.mainCamera.ScreenToWorldPoint(Vector2.zero);
					size = sizeCorner - origin;
					position = new Vector2(Screen.width * anchor.x, Screen.height * anchor.y);
					position = this.mainCamera.ScreenToWorldPoint(position);
				}
				Vector2 offset = size * 0.5f;
				size.x += size.y * this.margin;
				size.y += size.y * this.margin;
				this.collider2d.size = size;
				// Turning the anchor into 1 - 2*anchor pushes the box inward from the anchor
				// point: anchor 0 gives +half size, 0.5 gives 0, and 1 gives -half. For example,
				// BOTTOM_CENTER (0.5,0) centers the box and lifts it by half its height.
				anchor *= -2f;
				offset.x *= anchor.x + 1f;
				offset.y *= anchor.y + 1f;
				this.collider2d.offset = offset;
				base.transform.position = position;
			}
		}
		#endregion
	}
}
