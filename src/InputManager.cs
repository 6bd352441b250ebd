using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Reads the first mouse button as the touch and turns it into world points through the main
/// camera.
/// </summary>
public class InputManager : MonoBehaviour
{
    public static InputManager Instance;

    private readonly List<InputBase> focused = new List<InputBase>();
    private Vector2 touchPosition;
    private Vector2 deltaPosition;

    private void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        Vector2 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        deltaPosition = point - touchPosition;
        touchPosition = point;

        if (Input.GetMouseButtonDown(0))
        {
            TouchDown(point);
        }
        else if (Input.GetMouseButton(0))
        {
            foreach (InputBase input in focused.ToArray())
            {
                input.OnTouchMove(point);
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            foreach (InputBase input in focused.ToArray())
            {
                input.OnTouchUp(point);
            }
        }
    }

    /// <summary>
    /// Asks the objects under the point, nearest the camera (smallest z) first, until one claims
    /// the touch.
    /// </summary>
    private void TouchDown(Vector2 point)
    {
        IEnumerable<InputBase> inputs = Physics2D.OverlapPointAll(point)
            .Select(c => c.GetComponent<InputBase>())
            .Where(input => input != null && input.enabled)
            .OrderBy(input => input.transform.position.z);

        foreach (InputBase input in inputs)
        {
            if (input.OnTouchDown(point))
            {
                break;
            }
        }
    }

    public void SetFocus(InputBase input)
    {
        if (!focused.Contains(input))
        {
            focused.Add(input);
        }
    }

    public void RemoveFocus(InputBase input)
    {
        focused.Remove(input);
    }

    public Vector2 GetTouchPosition()
    {
        return touchPosition;
    }

    public Vector2 GetDeltaPosition()
    {
        return deltaPosition;
    }

    /// <summary>
    /// A touch held while the application pauses is lost: the focused objects are told it left.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            foreach (InputBase input in focused.ToArray())
            {
                input.OnTouchExit(touchPosition);
            }
            focused.Clear();
        }
    }
}
