using System.Collections.Generic;
using ObvaZo.VJoy;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JoystickTests
{
    List<string> events = new List<string>();

    /// <summary>A joystick on a scene object, its controls set as a scene would.</summary>
    VirtualJoystick Joystick(VirtualJoystick.AnalogPad[] pads, VirtualJoystick.Button[] buttons, VirtualJoystick.Toggle[] toggles)
    {
        Host.Reset();
        VirtualJoystick joystick = null;
        Host.Build(() =>
        {
            joystick = new GameObject("joystick").AddComponent<VirtualJoystick>();
            joystick.analogPads = pads;
            joystick.buttons = buttons;
            joystick.toggles = toggles;
        });
        joystick.OnPadChanged += (tag, time, state) => events.Add("pad " + tag + " " + state);
        joystick.OnButtonChanged += (tag, time, state) => events.Add("button " + tag + " " + state);
        joystick.OnToggleChanged += (tag, time, status) => events.Add("toggle " + tag + " " + status);
        return joystick;
    }

    static VirtualJoystick.AnalogPad Pad(string tag, VJDrawMode mode, Rect area)
    {
        VirtualJoystick.AnalogPad pad = new VirtualJoystick.AnalogPad();
        pad.tag = tag;
        pad.drawMode = mode;
        pad.analogPadDrawArea = area;
        pad.analogPadFrame = new Texture2D(64, 64);
        pad.analogPadLever = new Texture2D(32, 32);
        return pad;
    }

    static void Touch(int finger, float x, float y, TouchPhase phase)
    {
        Host.SetTouches(Host.MakeTouch(finger, x, y, phase));
        Host.RunFrame();
    }

    [Fact]
    public void V1_TouchInsideTheFixedPadBindsItAndMovingSetsTheAxes()
    {
        // Pad at (100, 340) 200x200 from the top left of a 960x640 screen: its centre is (200, 200) in touch space.
        VirtualJoystick joystick = Joystick(new[] { Pad("Move", VJDrawMode.AlwaysShow, new Rect(100, 340, 200, 200)) },
            new VirtualJoystick.Button[0], new VirtualJoystick.Toggle[0]);
        Touch(0, 200, 200, TouchPhase.Began);
        Touch(0, 250, 150, TouchPhase.Moved);
        Assert.Equal(0.5f, joystick.GetAxis("Move", VJAxis.Horizontal), 3);
        Assert.Equal(-0.5f, joystick.GetAxis("Move", VJAxis.Vertical), 3);
        Assert.Equal(0.5f, joystick.GetAxes(0).x, 3);
        Assert.Equal(0f, joystick.GetAxis("Fire", VJAxis.Horizontal));
        Touch(0, 250, 150, TouchPhase.Ended);
        Assert.Equal(0f, joystick.GetAxes("Move").x);
        Assert.Equal(new[] { "pad Move Pressing", "pad Move Releasing" }, events);
    }
}
