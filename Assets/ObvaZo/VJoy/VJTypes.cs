namespace ObvaZo.VJoy
{
	/// <summary>
	/// The two axes of an analog pad.
	/// </summary>
	public enum VJAxis
	{
		Horizontal,
		Vertical
	}

	/// <summary>
	/// How an analog pad is shown: always at its area, or popping up under a finger on the left or
	/// right half of the screen.
	/// </summary>
	public enum VJDrawMode
	{
		AlwaysShow,
		PopUpLeft,
		PopUpRight
	}

	/// <summary>
	/// The screen corner that a control's position is measured from. TopLeft is the default.
	/// </summary>
	public enum VJOrigin
	{
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight
	}

	/// <summary>
	/// The point of a control's area that sits on its computed position.
	/// </summary>
	public enum VJAnchorPoint
	{
		TopLeft,
		TopCenter,
		TopRight,
		CenterLeft,
		Center,
		CenterRight,
		BottomLeft,
		BottomCenter,
		BottomRight
	}

	/// <summary>
	/// A pad or button being pressed or released.
	/// </summary>
	public enum ButtonState
	{
		Pressing,
		Releasing
	}

	/// <summary>
	/// Raised when a pad or button changes, with its tag, Time.time and the new state.
	/// </summary>
	public delegate void ButtonCallback(string tag, float time, ButtonState state);

	/// <summary>
	/// Raised when a toggle is released, with its tag, Time.time and its status.
	/// </summary>
	public delegate void SwitchCallback(string tag, float time, bool status);
}
