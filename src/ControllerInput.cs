using UnityEngine;

/// <summary>
/// Reads pads 1 to 4 through Unity's Input by name, for example "Joy1 A" or "Joy2 LeftStickX".
/// Controller 0 is no pad and reads nothing.
/// </summary>
public static class ControllerInput
{
    public enum Buttons
    {
        A,
        LB,
        RB,
        Start,
    }

    public enum Axis
    {
        LeftStickX,
        LeftStickY,
        RightStickY,
        LeftTrigger,
    }

    public static bool GetButton(int controller, Buttons button)
    {
        return controller > 0 && Input.GetButton(Name(controller, button.ToString()));
    }

    public static bool GetButtonDown(int controller, Buttons button)
    {
        return controller > 0 && Input.GetButtonDown(Name(controller, button.ToString()));
    }

    public static float GetAxis(int controller, Axis axis)
    {
        return controller > 0 ? Input.GetAxis(Name(controller, axis.ToString())) : 0f;
    }

    static string Name(int controller, string input)
    {
        return "Joy" + controller + " " + input;
    }
}
