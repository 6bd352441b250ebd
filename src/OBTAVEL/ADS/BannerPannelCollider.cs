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
				Vector2 zero = Vector2.zero;
				Vector2 vector = Vector2.zero;
				if (this.mainCamera)
				{
					// Converts the pixel size to world units by taking the difference of two
					// screen points, which cancels the camera offset.
					Vector2 vector2 = this.mainCamera.ScreenToWorldPoint(sz);
					Vector2 vector3 = this.mainCamera.ScreenToWorldPoint(Vector2.zero);
					zero = vector2 - vector3;
					vector = new Vector2((float)Screen.width * anchor.x, (float)Screen.height * anchor.y);
					vector = this.mainCamera.ScreenToWorldPoint(vector);
				}
				// Half-size offset scaled by (1 - 2*anchor): anchor 0 gives +half, 0.5 gives 0 and
				// 1 gives -half, so the box grows away from the edge.
				Vector2 vector4 = zero * 0.5f;
				// Both axes get a margin based on the height; with height 1 and margin 0.2, each
				// side grows by 0.2.
				zero.x += zero.y * this.margin;
				zero.y += zero.y * this.margin;
				this.collider2d.size = zero;
				anchor *= -2f;
				vector4.x *= anchor.x + 1f;
				vector4.y *= anchor.y + 1f;
				this.collider2d.offset = vector4;
				// With no camera, the size and position stay at zero.
				base.transform.position = vector;
			}
		}
		#endregion
	}
}
