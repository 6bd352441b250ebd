/*
 * Input handler whose OnTouchDown returns true for every touch point.
 */
using UnityEngine;

public class ButtonLocker : InputBase {
	#region InputBase
	public override bool OnTouchDown( Vector2 point ) {
		return true;
	}
	#endregion
}
