/*
 * Sets a RectTransform's sizeDelta to half the extra length by which the parent canvas's aspect
 * exceeds a target aspect, along the screen's longer side. This runs on Start, whenever the rect's
 * dimensions change, and from a context menu. The RectTransform and the Canvas are looked up once
 * and cached.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class RectTransformAligner : MonoBehaviour
{
    [SerializeField, Header("Use expression, eg: 16/9 + enter. Use negative for bottom/left part")] private float aspect = 16f / 9f;
    private RectTransform _rt;
    private Canvas _c;

    private RectTransform Rt
    {
        get
        {
            if (_rt == null)
            {
                _rt = GetComponent<RectTransform>();
            }

            return _rt;
        }
    }

    private Canvas C
    {
        get
        {
            if (_c == null)
            {
                _c = GetComponentInParent<Canvas>();
            }

            return _c;
        }
    }

    private float Screen_height => C.pixelRect.height;
    private float Screen_width => C.pixelRect.width;
    /// <summary>
    /// Always long side over short side, so it is at least 1 in either orientation.
    /// </summary>
    private float Current_aspect => Mathf.Max(Screen_width, Screen_height) / Mathf.Min(Screen_width, Screen_height);
    
    private void Start()
    {
        UpdatePanel();
    }

    [ContextMenu("UpdatePanel")]
    void UpdatePanel()
    {
        var size = Vector2.zero;
        // If the screen is no wider than the target aspect, size stays zero and the sizeDelta is
        // cleared.
        if (Current_aspect > aspect)
        {
            var currentRect = Rt.rect;
            if (Screen_width > Screen_height)
            {
                var currentWidth = currentRect.height * Current_aspect;
                var expectedWidth = currentRect.height * aspect;
                // Example: a 2340x1080 landscape canvas gives an aspect near 2.167. With a 16/9
                // target and a rect height of 1080, currentWidth is 2340 and expectedWidth is
                // 1920, so size.x is 210.
                size = new Vector2((currentWidth - expectedWidth) * .5f, 0);
            }
            else
            {
                var currentHeight = currentRect.width * Current_aspect;
                var expectedHeight = currentRect.width * aspect;
                // In portrait the same difference is applied to the height, based on the rect's
                // width.
                size = new Vector2(0, (currentHeight - expectedHeight) * .5f);
            }
        }

        Rt.sizeDelta = size;
    }

    private void OnRectTransformDimensionsChange()
    {
        UpdatePanel();
    }
}
