using UnityEngine;

/// <summary>
/// Receives touches from InputManager: a touch-down goes to the objects under the point, nearest
/// first, until one returns true; moves and releases go to the focused ones.
/// </summary>
public class InputBase : MonoBehaviour
{
    protected bool focus;

    public virtual bool OnTouchDown(Vector2 point)
    {
        return false;
    }

    public virtual bool OnTouchUp(Vector2 point)
    {
        return false;
    }

    public virtual bool OnTouchMove(Vector2 point)
    {
        return false;
    }

    public virtual bool OnTouchExit(Vector2 point)
    {
        return false;
    }
}
