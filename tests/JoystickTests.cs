using System.Collections.Generic;
using ObvaZo.VJoy;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JoystickTests
{
    /// <summary>
    /// Holds each raised event as "kind tag state" in the order it was raised; xUnit creates a new
    /// test class instance for each test, so the list starts empty every time.
    /// </summary>
    List<string> events = new List<string>();

    /// <summary>A joystick on a scene object, its controls set as a scene would.</summary>
    VirtualJoystick Joystick(VirtualJoystick.AnalogPad[] pads, VirtualJoystick.Button[] buttons, VirtualJoystick.Toggle[] toggles)
    {
        // Resets the host before building, so any other object a test needs, such as the probe, is
        // built after this call.
        Host.Reset();
        VirtualJoystick joystick = null;
        Host.Build(() =>
        {
            joystick = new GameObject("joystick").AddComponent<VirtualJoystick>();
            joystick.analogPads = pads;
            joystick.buttons = buttons;
            joystick.toggles = toggles;
        });
        // The time argument is ignored, so the expected lists compare only kind, tag and the
        // state's text.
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

    static VirtualJoystick.Button Button(string tag, Rect area)
    {
        VirtualJoystick.Button button = new VirtualJoystick.Button();
        // Both the texture and the tag text are turned on, so the OnGUI test expects two labels
        // for the button's area.
        button.draw = button.drawTag = true;
        button.tag = tag;
        button.buttonDrawArea = area;
        button.appearance = new Texture2D(64, 32);
        return button;
    }

    static VirtualJoystick.Toggle Toggle(string tag, Rect area)
    {
        VirtualJoystick.Toggle toggle = new VirtualJoystick.Toggle();
        toggle.draw = true;
        toggle.tag = tag;
        toggle.toggleDrawArea = area;
        toggle.appearanceON = new Texture2D(64, 32);
        toggle.appearanceOFF = new Texture2D(64, 32);
        return toggle;
    }

    /// <summary>
    /// Replaces the whole touch list with this one finger and runs exactly one frame, so any finger
    /// from an earlier call is not in the next frame's list.
    /// </summary>
    static void Touch(int finger, float x, float y, TouchPhase phase)
    {
        Host.SetTouches(Host.MakeTouch(finger, x, y, phase));
        Host.RunFrame();
    }

    [Fact]
    public void TouchInsideTheFixedPadBindsItAndMovingSetsTheAxes()
    {
        // Pad at (100, 340) 200x200 from the top left of a 960x640 screen: its centre is (200, 200) in touch space.
        VirtualJoystick joystick = Joystick(new[] { Pad("Move", VJDrawMode.AlwaysShow, new Rect(100, 340, 200, 200)) },
            new VirtualJoystick.Button[0], new VirtualJoystick.Toggle[0]);
        Touch(0, 200, 200, TouchPhase.Began);
        // The touch moves 50 right and 50 down from the centre at (200, 200), and half the pad is
        // 100, so the axes read 50/100 = 0.5 and -50/100 = -0.5.
        Touch(0, 250, 150, TouchPhase.Moved);
        Assert.Equal(0.5f, joystick.GetAxis("Move", VJAxis.Horizontal), 3);
        Assert.Equal(-0.5f, joystick.GetAxis("Move", VJAxis.Vertical), 3);
        Assert.Equal(0.5f, joystick.GetAxes(0).x, 3);
        // An unknown tag reads 0 instead of failing.
        Assert.Equal(0f, joystick.GetAxis("Fire", VJAxis.Horizontal));
        // After release the axes return to 0, and the pad raises Releasing as its second event.
        Touch(0, 250, 150, TouchPhase.Ended);
        Assert.Equal(0f, joystick.GetAxes("Move").x);
        Assert.Equal(new[] { "pad Move Pressing", "pad Move Releasing" }, events);
    }

    [Fact]
    public void PopUpPadBindsAnywhereOnItsHalfButNotOverAFixedControl()
    {
        VirtualJoystick.AnalogPad look = Pad("Look", VJDrawMode.PopUpRight, new Rect(0, 0, 100, 100));
        look.anchorPoint = VJAnchorPoint.Center;
        VirtualJoystick joystick = Joystick(new[] { look }, new[] { Button("Fire", new Rect(800, 50, 100, 100)) }, new VirtualJoystick.Toggle[0]);
        // The touch at (850, 540) in touch space is (850, 100) on the GUI, inside Fire's rect, so
        // the button takes it rather than the pop-up pad on the right half.
        Touch(0, 850, 540, TouchPhase.Began);
        Touch(0, 850, 540, TouchPhase.Ended);
        // x 200 is on the left half, so the right-hand pop-up pad does not bind and no event is
        // added.
        Touch(1, 200, 300, TouchPhase.Began);
        Assert.Equal(new[] { "button Fire Pressing", "button Fire Releasing" }, events);
        Touch(2, 700, 300, TouchPhase.Began);
        Assert.Equal("pad Look Pressing", events[2]);
        // The pop-up pad is centred on the touch: x 700 - 50 = 650, and GUI y (640 - 300) - 50 =
        // 290.
        Assert.Equal(new Rect(650, 290, 100, 100).ToString(), look.drawArea.ToString());
        Touch(2, 725, 300, TouchPhase.Moved);
        // Half this pad is 50, so a move of 25 to the right reads 0.5.
        Assert.Equal(0.5f, joystick.GetAxis(0, VJAxis.Horizontal), 3);
    }

    /// <summary>Records, in each frame's Update after the joystick's, what its "Fire" button reads.</summary>
    public class ButtonProbe : MonoBehaviour
    {
        public VirtualJoystick joystick;
        public List<string> frames = new List<string>();

        void Update()
        {
            // Builds one entry per frame from D for down this frame, H for held and U for up this
            // frame, reading Fire by tag and again by index 0.
            frames.Add((joystick.GetButtonDown("Fire") ? "D" : "") + (joystick.GetButton(0) ? "H" : "") + (joystick.GetButtonUp("Fire") ? "U" : ""));
        }
    }

    /// <summary>
    /// Frames: press (DH), a frame with no new touch (H), the lastX frame (H), release (U only if x
    /// is still inside Fire's 800 to 900 span, so 500 gives an empty entry), then an idle frame.
    /// Releasing is raised even when the release is outside.
    /// </summary>
    [Theory]
    [InlineData(860f, TouchPhase.Moved, "DH,H,H,U,")]
    [InlineData(500f, TouchPhase.Moved, "DH,H,H,,")]
    [InlineData(850f, TouchPhase.Stationary, "DH,H,H,U,")]
    public void ButtonIsDownInTheFrameItIsPressedAndUpOnlyWhenReleasedInside(float lastX, TouchPhase phase, string expected)
    {
        VirtualJoystick joystick = Joystick(new VirtualJoystick.AnalogPad[0], new[] { Button("Fire", new Rect(800, 50, 100, 100)) }, new VirtualJoystick.Toggle[0]);
        ButtonProbe probe = null;
        Host.Build(() => { probe = new GameObject("probe").AddComponent<ButtonProbe>(); probe.joystick = joystick; });
        Touch(0, 850, 540, TouchPhase.Began);
        // Runs a frame without setting new touches; the expected second entry H shows the button
        // still held.
        Host.RunFrame();
        Touch(0, lastX, 540, phase);
        Touch(0, lastX, 540, TouchPhase.Ended);
        Host.RunFrame();
        Assert.Equal(expected, string.Join(",", probe.frames));
        Assert.Equal(new[] { "button Fire Pressing", "button Fire Releasing" }, events);
    }

    /// <summary>
    /// The toggle spans x 600 to 680 and touch y 510 to 590, so lastX 630 or 640 ends inside and
    /// flips it to True, while 300 leaves it False. One event is raised either way.
    /// </summary>
    [Theory]
    [InlineData(630f, TouchPhase.Moved, true)]
    [InlineData(300f, TouchPhase.Moved, false)]
    [InlineData(640f, TouchPhase.Stationary, true)]
    public void ToggleFlipsOnlyWhenReleasedInside(float lastX, TouchPhase phase, bool status)
    {
        VirtualJoystick joystick = Joystick(new VirtualJoystick.AnalogPad[0], new VirtualJoystick.Button[0], new[] { Toggle("Mode", new Rect(600, 50, 80, 80)) });
        Touch(0, 640, 550, TouchPhase.Began);
        // Pressing a toggle raises nothing; its event comes only at the end of the touch.
        Assert.Empty(events);
        Touch(0, lastX, 550, phase);
        // Canceled ends the touch the same way Ended does.
        Touch(0, lastX, 550, TouchPhase.Canceled);
        Assert.Equal(status, joystick.GetToggle("Mode"));
        Assert.Equal(new[] { "toggle Mode " + status }, events);
    }

    /// <summary>
    /// The expected labels come in draw order: pad frame, lever, button texture, button tag text,
    /// then the toggle's OFF texture, because the toggle has not been switched on. The second
    /// button, Far, runs to x 1000 and has no entry in the expected list.
    /// </summary>
    [Fact]
    public void OnGUIDrawsPadLeverButtonTagAndToggleAndNothingWhenTurnedOff()
    {
        VirtualJoystick joystick = Joystick(new[] { Pad("Move", VJDrawMode.AlwaysShow, new Rect(100, 340, 200, 200)) },
            new[] { Button("Fire", new Rect(800, 50, 100, 100)), Button("Far", new Rect(900, 50, 100, 100)) },
            new[] { Toggle("Mode", new Rect(600, 50, 80, 80)) });
        Touch(0, 200, 200, TouchPhase.Began);
        Touch(0, 300, 200, TouchPhase.Moved);
        // Maps each texture object to a short name; labels whose value is a string are tag text
        // and are kept as they are.
        Dictionary<object, string> names = new Dictionary<object, string> { { joystick.analogPads[0].analogPadFrame, "frame" },
            { joystick.analogPads[0].analogPadLever, "lever" }, { joystick.buttons[0].appearance, "button" }, { joystick.toggles[0].appearanceOFF, "off" } };
        string[] drawn = Host.labels.ConvertAll(label => label.Key + " " + (label.Value as string ?? names[label.Value])).ToArray();
        Assert.Equal(new[] { "(100, 340, 200, 200) frame", "(240, 390, 100, 100) lever", "(800, 50, 100, 100) button", "(800, 50, 100, 100) Fire", "(600, 50, 80, 80) off" }, drawn);

        // With drawing turned off, the next frame draws nothing and the joystick also ignores a
        // touch on Fire.
        joystick.drawJoystick = false;
        Touch(1, 850, 540, TouchPhase.Began);
        Assert.Empty(Host.labels);
        Assert.False(joystick.GetButton("Fire"));
    }

    /// <summary>
    /// Each case places the control on a 960x640 screen. For example, TopRight with TopCenter: 960
    /// - 100 = 860, then minus half the width gives 760. BottomRight with BottomRight: (960 - 100 -
    /// 200, 640 - 50 - 100) = (660, 490). For relative cases the expected values cap positions and
    /// widths at 1 (1.5 acts as 1, and 1.2 gives 960). A relative width is taken against the screen
    /// height: 0.25 × 640 = 160, and 2 is capped to 640. The height is half the width.
    /// </summary>
    [Theory]
    [InlineData(VJOrigin.TopLeft, VJAnchorPoint.TopLeft, false, false, 100f, 50f, 200f, 100f, "(100, 50, 200, 100)")]
    [InlineData(VJOrigin.TopRight, VJAnchorPoint.TopCenter, false, false, 100f, 50f, 200f, 100f, "(760, 50, 200, 100)")]
    [InlineData(VJOrigin.BottomLeft, VJAnchorPoint.CenterLeft, false, false, 100f, 50f, 200f, 100f, "(100, 540, 200, 100)")]
    [InlineData(VJOrigin.BottomRight, VJAnchorPoint.BottomRight, false, false, 100f, 50f, 200f, 100f, "(660, 490, 200, 100)")]
    [InlineData(VJOrigin.BottomLeft, VJAnchorPoint.BottomCenter, false, false, 100f, 50f, 200f, 100f, "(0, 490, 200, 100)")]
    [InlineData(VJOrigin.TopLeft, VJAnchorPoint.Center, true, false, 0.5f, 0.5f, 200f, 100f, "(380, 270, 200, 100)")]
    [InlineData(VJOrigin.TopRight, VJAnchorPoint.CenterRight, true, false, 0.1f, 1.5f, 200f, 100f, "(664, 590, 200, 100)")]
    [InlineData(VJOrigin.BottomRight, VJAnchorPoint.TopRight, true, true, 0.25f, 0.25f, 0.25f, 0f, "(560, 480, 160, 80)")]
    [InlineData(VJOrigin.TopLeft, VJAnchorPoint.BottomLeft, true, true, 1.2f, 0f, 2f, 0f, "(960, -320, 640, 320)")]
    public void ControlAreasFollowOriginAnchorRelativePositionAndScaling(VJOrigin origin, VJAnchorPoint anchor, bool relativePosition, bool relativeScale,
        float x, float y, float width, float height, string expected)
    {
        VirtualJoystick.AnalogPad pad = Pad("Move", VJDrawMode.AlwaysShow, new Rect(x, y, width, height));
        VirtualJoystick.Button button = Button("Fire", pad.analogPadDrawArea);
        VirtualJoystick.Toggle toggle = Toggle("Mode", pad.analogPadDrawArea);
        // The frame texture is given the same 64x32 shape as the button and toggle textures, so
        // all three controls should produce the same area when scaled relatively.
        pad.analogPadFrame = new Texture2D(64, 32);
        pad.positionOrigin = button.positionOrigin = toggle.positionOrigin = origin;
        pad.anchorPoint = button.anchorPoint = toggle.anchorPoint = anchor;
        pad.relativePositioning = button.relativePositioning = toggle.relativePositioning = relativePosition;
        pad.relativeScaling = button.relativeScaling = toggle.relativeScaling = relativeScale;
        Joystick(new[] { pad }, new[] { button }, new[] { toggle });
        Assert.Equal(expected, pad.drawArea.ToString());
        Assert.Equal(expected, button.drawArea.ToString());
        Assert.Equal(expected, toggle.drawArea.ToString());
    }

    /// <summary>
    /// The offset is divided by 100, half the pad. (300, 0) is held to length 1, and (100, 100)
    /// becomes (1, 1) normalised, which is 0.7071 on each axis. The vertical axis is read by index
    /// 0.
    /// </summary>
    [Theory]
    [InlineData(50f, 0f, 0.5f, 0f)]
    [InlineData(-40f, 30f, -0.4f, 0.3f)]
    [InlineData(300f, 0f, 1f, 0f)]
    [InlineData(100f, 100f, 0.7071f, 0.7071f)]
    public void PadAxesAreTheOffsetOverHalfThePadKeptWithinTheUnitCircle(float dx, float dy, float horizontal, float vertical)
    {
        VirtualJoystick joystick = Joystick(new[] { Pad("Move", VJDrawMode.AlwaysShow, new Rect(100, 340, 200, 200)) },
            new VirtualJoystick.Button[0], new VirtualJoystick.Toggle[0]);
        Touch(0, 200, 200, TouchPhase.Began);
        Touch(0, 200 + dx, 200 + dy, TouchPhase.Moved);
        Assert.Equal(horizontal, joystick.GetAxes("Move").x, 3);
        Assert.Equal(vertical, joystick.GetAxis(0, VJAxis.Vertical), 3);
    }
}
