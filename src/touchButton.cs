/*
 * Turns UI press and release calls into per-frame button states. PressDown and Release set a flag.
 * Update compares it with last frame's flag to choose PressedDown, Held, Released or None.
 * LateUpdate stores the flag after all Updates, so PressedDown and Released last one frame each.
 */
using UnityEngine;
public class touchButton : MonoBehaviour
{

    bool pressedDown;
    bool pressedLastFrame;

    public InputManager.ButtonState CurrentState;

    public void PressDown()
    {
        this.pressedDown = true;
    }

    public void Release()
    {
        this.pressedDown = false;
    }

    void Update()
    {
        if (this.pressedDown)
        {
            if (this.pressedLastFrame)
                this.CurrentState = InputManager.ButtonState.Held;
            else
                this.CurrentState = InputManager.ButtonState.PressedDown;
        }
        else if (this.pressedLastFrame)
            this.CurrentState = InputManager.ButtonState.Released;
        else
            this.CurrentState = InputManager.ButtonState.None;
    }

    void LateUpdate()
    {
        this.pressedLastFrame = this.pressedDown;
    }
}
