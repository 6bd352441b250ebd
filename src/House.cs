/*
 * Holds one house's windows and tints its sprite with the color that FireLocation deals it in
 * Init.
 */
using UnityEngine;

public class House : MonoBehaviour {
    public Window[] windows;
    public SpriteRenderer spriteR;
    public int CountWindows {
        get {
            return windows.Length;
        }
    }

    public Window[] Windows {
        get {
            return windows;
        }
    }

    public void Init(Color32 color) {
        spriteR.color = color;
    }
}
