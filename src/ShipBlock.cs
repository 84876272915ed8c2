/*
 * A ship style that also fires on the A button. After the base movement, it pushes along its own
 * up axis with the left trigger and tilts so that its up axis leans toward the left stick.
 */
using UnityEngine;

public class ShipBlock : Ship
{
    protected override void Start()
    {
        style = Style.Block;
        base.Start();
    }

    protected override void Update()
    {
        base.Update();

        if (controlsActive && ControllerInput.GetButton(controllerID, ControllerInput.Buttons.A))
        {
            Fire();
        }
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();

        if (!controlsActive)
            return;

        // The force is 20 times the trigger value along the ship's up axis.
        body.AddForce(transform.up * 20f * ControllerInput.GetAxis(controllerID, ControllerInput.Axis.LeftTrigger));

        float x = ControllerInput.GetAxis(controllerID, ControllerInput.Axis.LeftStickX);
        float y = ControllerInput.GetAxis(controllerID, ControllerInput.Axis.LeftStickY);

        // A stick fully at +x gives (1,1,0) normalized, a 45 degree tilt; a centred stick sets the
        // ship upright.
        Vector3 direction = new Vector3(x, 1, y).normalized;
        transform.up = direction;
    }

    public override void SetPlayer(Player player)
    {
        base.SetPlayer(player);
    }
}
