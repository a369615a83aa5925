using UnityEngine;

namespace ObvaZo.VJoy
{
	/// <summary>
	/// Multiple control virtual joystick.
	/// </summary>
	/// <remarks>
	/// Controls are handled inside <code>OnGUI</code> callback (in order to let the Editor update them in the same frame change occurs, without time delay) 
	/// and through the OnPad/Button/ToggleChanged events raised in the Update callback in order to keep track of touches (after all Touches handling is supported only inside Update calls).
	/// </remarks>
	public class VirtualJoystick : MonoBehaviour
	{
		/// <summary>
		/// Should the joystick be drawn?
		/// </summary>
		public bool drawJoystick = true;

		/// <summary>
		/// The GUI layer in which the joystick will be drawn.
		/// </summary>
		public int startingGUILayer = 999;


		/// <summary>
		/// Backing delegates for the public events. They are raised only from Update, with the tag,
		/// Time.time and the new state.
		/// </summary>
		ButtonCallback _OnPadChanged;
		ButtonCallback _OnButtonChanged;
		SwitchCallback _OnToggleChanged;
		/// <summary>
		/// Occurs when an analog pad has been changed (binded to a new finger or unbinded).
		/// </summary>
		/// <remarks>
		/// Being binded to an analog pad, a single finger can move it. 
		/// Although, while the pad is binded to a drag gesture, a new finger can be also used to bind a new control (even the pad itself can be moved in this way).
		/// </remarks>
		public event ButtonCallback OnPadChanged
		{
			add { _OnPadChanged += value; }
			remove { _OnPadChanged -= value; }
		}
		/// <summary>
		/// Occurs when a button status has been changed
		/// </summary>
		/// <remarks>
		/// Being binded to a button, a single finger cannot release it until the touch ends or the position is dragged outside the button draw area.
		/// This way you can implement tricks like keep firing with one finger, while you move another around in order to avoid obstacles.
		/// </remarks>
		public event ButtonCallback OnButtonChanged
		{
			add { _OnButtonChanged += value; }
			remove { _OnButtonChanged -= value; }
		}
		/// <summary>
		/// Occurs when a toggle status has been changed.
		/// </summary>
		public event SwitchCallback OnToggleChanged
		{
			add { _OnToggleChanged += value; }
			remove { _OnToggleChanged -= value; }
		}


		public AnalogPad[] analogPads;
		public Button[] buttons;
		public Toggle[] toggles;

		#region MonoBehaviour callbacks

		/// <summary>
		/// Areas are computed here, so they exist before the first OnGUI or Update.
		/// </summary>
		void Awake()
		{
			InitAll();
		}

		/// <summary>
		/// Pads are drawn first, then buttons, then toggles. At equal depth, later labels cover
		/// earlier ones.
		/// </summary>
		void OnGUI()
		{
			if (drawJoystick)
			{
				if (analogPads != null && analogPads.Length > 0)
					foreach (AnalogPad pad in analogPads) DrawAnalogPad(pad);

				if (buttons != null && buttons.Length > 0)
					foreach (Button button in buttons) DrawButton(button);

				if (toggles != null && toggles.Length > 0)
					foreach (Toggle toggle in toggles) DrawToggle(toggle);
			}
		}


		void Update()
		{
			// With drawing off, touches are not processed at all. Controls bound earlier stay
			// bound and raise no events until drawing is turned back on.
			if (drawJoystick)
			{
				Touch[] touches = Input.touches;

				// Snapshot of fingers held before this frame's touches are processed. Began skips
				// fingers already in it, while Ended and Moved act only on fingers in it.
				System.Collections.Generic.List<int> bindedTouches = new System.Collections.Generic.List<int>();
				foreach (AnalogPad pad in analogPads) if (pad.touchBind != -1) bindedTouches.Add(pad.touchBind);
				foreach (Button button in buttons) if (button.touchBind != -1) bindedTouches.Add(button.touchBind);
				foreach (Toggle toggle in toggles) if (toggle.touchBind != -1) bindedTouches.Add(toggle.touchBind);

				if (touches != null && touches.Length > 0)
				{
					foreach (Touch touch in touches)
					{
						switch (touch.phase)
						{
							case TouchPhase.Began:
								{
									// A finger already held by any control cannot bind another one
									// on a new Began.
									if (bindedTouches.Contains(touch.fingerId)) continue;

									bool unbinded = true;
									//
									// Analog pads
									//
									for (int i = 0; i < analogPads.Length && unbinded != false; ++i)
									{
										if (analogPads[i].draw)
										{
											//
											// PopUp mode: does not need checking draw area
											//
											if (analogPads[i].drawMode == VJDrawMode.PopUpLeft)
											{
												// ControlsProbe takes GUI coordinates, with y
												// measured from the top. Pads only answer it in
												// AlwaysShow mode, so a popup opens anywhere on its
												// half except over a fixed pad, button or toggle.
												if (ControlsProbe(touch.position.x, Screen.height - touch.position.y) == false) // avoids overlapping popups
													if (touch.position.x < Screen.width / 2)
													{
														if (analogPads[i].Bind(touch.fingerId, touch.position.x, Screen.height - touch.position.y) == false) continue;
														if (_OnPadChanged != null) _OnPadChanged(analogPads[i].tag, Time.time, ButtonState.Pressing);
														// Because the loop condition tests unbinded, this
														// continue ends the pad loop after the first popup
														// pad binds.
														unbinded = false; continue;
													}
											}
											else if (analogPads[i].drawMode == VJDrawMode.PopUpRight)
											{
												if (ControlsProbe(touch.position.x, Screen.height - touch.position.y) == false) // avoids overlapping popups
													if (touch.position.x > Screen.width / 2)
													{
														if (analogPads[i].Bind(touch.fingerId, touch.position.x, Screen.height - touch.position.y) == false) continue;
														if (_OnPadChanged != null) _OnPadChanged(analogPads[i].tag, Time.time, ButtonState.Pressing);
														unbinded = false; continue;
													}
											}
											else
											{
												// Input.touches y grows upward from the bottom,
												// while drawArea is in GUI space with y growing
												// down. Hence the Screen.height flips. The
												// comparisons are strict, so a touch exactly on an
												// edge does not bind.
												if (touch.position.x > analogPads[i].drawArea.x)
													if (touch.position.x < analogPads[i].drawArea.x + analogPads[i].drawArea.width)
														if (touch.position.y < Screen.height - analogPads[i].drawArea.y)
															if (touch.position.y > Screen.height - (analogPads[i].drawArea.y + analogPads[i].drawArea.height))
															{
																// For fixed-area pads the touch point is not passed
																// on. Bind(id) forwards (0, 0).
																if (analogPads[i].Bind(touch.fingerId) == false) continue;
																if (_OnPadChanged != null) _OnPadChanged(analogPads[i].tag, Time.time, ButtonState.Pressing);
																unbinded = false;
															}
											}
										}
									}
									//
									// Buttons
									//
									unbinded = true;
									for (int i = 0; i < buttons.Length && unbinded != false; ++i)
										if (buttons[i].draw)
											if (touch.position.x > buttons[i].drawArea.x)
												if (touch.position.x < buttons[i].drawArea.x + buttons[i].drawArea.width)
													if (touch.position.y < Screen.height - buttons[i].drawArea.y)
														if (touch.position.y > Screen.height - (buttons[i].drawArea.y + buttons[i].drawArea.height))
														{
															if (buttons[i].Bind(touch.fingerId) == false) continue;
															if (_OnButtonChanged != null) _OnButtonChanged(buttons[i].tag, Time.time, ButtonState.Pressing);
															unbinded = false;
														}
									//
									// Toggles
									//
									unbinded = true;
									for (int i = 0; i < toggles.Length && unbinded != false; ++i)
										if (toggles[i].draw)
											if (touch.position.x > toggles[i].drawArea.x)
												if (touch.position.x < toggles[i].drawArea.x + toggles[i].drawArea.width)
													if (touch.position.y < Screen.height - toggles[i].drawArea.y)
														if (touch.position.y > Screen.height - (toggles[i].drawArea.y + toggles[i].drawArea.height))
														{
															toggles[i].Bind(touch.fingerId);
															// A toggle raises no event when pressed.
															// OnToggleChanged fires only on release, after
															// UnBind has decided the new status.
															unbinded = false;
														}
								}
								break;

							case TouchPhase.Ended:
							// A cancelled touch is released exactly like an ended one. Buttons
							// report Releasing and toggles may flip.
							case TouchPhase.Canceled:
								{
									if (bindedTouches.Contains(touch.fingerId) == false) continue;
									//
									// Analog pads
									//
									bool unbinded = true;
									for (int i = 0; i < analogPads.Length && unbinded != false; ++i)
									{
										if (analogPads[i].touchBind == touch.fingerId)
										{
											analogPads[i].UnBind();
											// Releasing recentres the stick to zero before
											// listeners are told.
											if (_OnPadChanged != null) _OnPadChanged(analogPads[i].tag, Time.time, ButtonState.Releasing);
											unbinded = false;
										}
									}
									//
									// Buttons
									//
									unbinded = true;
									for (int i = 0; i < buttons.Length && unbinded != false; ++i)
									{
										if (buttons[i].touchBind == touch.fingerId)
										{
											buttons[i].TouchCoords(touch.position);
											buttons[i].UnBind();
											if (_OnButtonChanged != null) _OnButtonChanged(buttons[i].tag, Time.time, ButtonState.Releasing);
											unbinded = false;
										}
									}
									//
									// Toggles
									//
									unbinded = true;
									for (int i = 0; i < toggles.Length && unbinded != false; ++i)
									{
										if (toggles[i].touchBind == touch.fingerId)
										{
											toggles[i].TouchCoords(touch.position);
											toggles[i].UnBind();
											// status is read after UnBind, so listeners get the
											// state that results from this release.
											if (_OnToggleChanged != null) _OnToggleChanged(toggles[i].tag, Time.time, toggles[i].status);
											unbinded = false;
										}
									}
								}
								break;

							case TouchPhase.Moved:
								{
									if (bindedTouches.Contains(touch.fingerId) == false) continue;
									//
									// Analog pads
									//
									bool unbinded = true;
									for (int i = 0; i < analogPads.Length && unbinded != false; ++i)
									{
										if (analogPads[i].touchBind == touch.fingerId)
										{
											Vector2 controlCenter = new Vector2(analogPads[i].drawArea.x + (analogPads[i].drawArea.width * 0.5f), Screen.height - (analogPads[i].drawArea.y + analogPads[i].drawArea.height * 0.5f));
											// Normalises the finger offset from the control centre
											// by half the pad size, so the rim maps to ±1.
											// Example: drawArea x 100, width 200 gives centre x
											// 200, and a touch at x 300 gives (300 - 200) / 100 =
											// 1. The centre y is in touch space, so dragging up
											// gives a positive vertical axis.
											analogPads[i].position = new Vector2((touch.position.x - controlCenter.x) / (analogPads[i].drawArea.width * 0.5f), (touch.position.y - controlCenter.y) / (analogPads[i].drawArea.height * 0.5f));
											unbinded = false;
										}
									}
									//
									// Buttons
									//
									unbinded = true;
									for (int i = 0; i < buttons.Length && unbinded != false; ++i)
										if (buttons[i].touchBind == touch.fingerId)
										{
											// Moving only records the position. The button stays
											// pressed while the finger is bound, wherever it goes.
											// The last recorded position decides whether
											// GetButtonUp reports the release.
											buttons[i].TouchCoords(touch.position);
											unbinded = false;
										}
									//
									// Toggles
									//
									unbinded = true;
									for (int i = 0; i < toggles.Length && unbinded != false; ++i)
										if (toggles[i].touchBind == touch.fingerId)
										{
											toggles[i].TouchCoords(touch.position);
											unbinded = false;
										}
								}
								break;
						}
					}
				}
			}
		}


		/// <summary>
		/// Copies each button's pressed state after all Update calls. An edge produced in this
		/// frame's Update stays visible to GetButtonDown and GetButtonUp until the frame ends, and
		/// is gone in the next frame.
		/// </summary>
		void LateUpdate()
		{
			for (int i = 0; i < buttons.Length; ++i)
				buttons[i].Step();
		}

		#endregion

		/// <summary>
		/// Resets all control state and recomputes every area from the current screen size.
		/// </summary>
		public void InitAll()
		{
			if (analogPads != null && analogPads.Length > 0)
				foreach (AnalogPad pad in analogPads) pad.Init();

			if (buttons != null && buttons.Length > 0)
				foreach (Button button in buttons) button.Init();

			if (toggles != null && toggles.Length > 0)
				foreach (Toggle toggle in toggles) toggle.Init();
		}
		#region Check controls status

		/// <summary>
		/// Gets the analog pad axis.
		/// </summary>
		/// <returns>A value between -1 and 1, depending the position is computed as 0.0f for 0 degrees, 0.5f (or -0.5f) for 45, 1.0f (or -1.0f) to 90 and so on (reverse sign for negative counterclockwise rotation)</returns>
		/// <param name="tag">Tag the name that identifies an analog pad.</param>
		/// <param name="axis">VJAxis.Horizontal or VJAxis.Vertical.</param>
		public float GetAxis(string tag, VJAxis axis)
		{
			// Returns the first pad whose tag matches. A later pad with the same tag cannot be
			// reached by tag, and an unknown tag reads as 0.
			foreach (AnalogPad pad in analogPads)
				if (pad.tag == tag)
					return pad.GetAxis(axis);

			return 0.0f;
		}


		/// <summary>
		/// Gets the analog pad axis.
		/// </summary>
		/// <returns>A value between -1 and 1, depending the position is computed as 0.0f for 0 degrees, 0.5f (or -0.5f) for 45, 1.0f (or -1.0f) to 90 and so on (reverse sign for negative counterclockwise rotation)</returns>
		/// <param name="id">The index inside the analog pad array.</param>
		/// <param name="axis">VJAxis.Horizontal or VJAxis.Vertical.</param>
		public float GetAxis(int id, VJAxis axis)
		{
			// An out-of-range index reads as a centred axis instead of throwing.
			if (id < 0 || id >= analogPads.Length) return 0.0f;
			return analogPads[id].GetAxis(axis);
		}


		/// <summary>
		/// Gets the both the analog pad axes.
		/// </summary>
		/// <returns>A Vector2 with the values read on the horizontal and vertical axes, between -1 and 1.</returns>
		/// <param name="tag">Tag the name that identifies an analog pad.</param>
		public Vector2 GetAxes(string tag)
		{
			foreach (AnalogPad pad in analogPads)
				if (pad.tag == tag)
					return pad.GetAxes();

			return Vector2.zero;
		}


		/// <summary>
		/// Gets the both the analog pad axes.
		/// </summary>
		/// <returns>A Vector2 with the values read on the horizontal and vertical axes, between -1 and 1.</returns>
		/// <param name="id">The index inside the analog pad array.</param>
		public Vector2 GetAxes(int id)
		{
			if (id < 0 || id >= analogPads.Length) return Vector2.zero;
			return analogPads[id].GetAxes();
		}


		/// <returns>True if the button has been pressed in the current frame.</returns>
		/// <param name="tag">Tag the name that identifies a button.</param>
		public bool GetButtonDown(string tag)
		{
			// The first matching tag wins. An unknown tag reads as not pressed.
			foreach (Button button in buttons)
				if (button.tag == tag)
					return button.GetButtonDown();

			return false;
		}


		/// <returns>True if the button has been pressed in the current frame.</returns>
		/// <param name="id">The index inside the button array.</param>
		public bool GetButtonDown(int id)
		{
			if (id < 0 || id >= buttons.Length) return false;
			return buttons[id].GetButtonDown();
		}


		/// <returns>True if the button is being pressed.</returns>
		/// <param name="tag">Tag the name that identifies a button.</param>
		public bool GetButton(string tag)
		{
			foreach (Button button in buttons)
				if (button.tag == tag)
					return button.GetButton();

			return false;
		}


		/// <returns>True if the button is being pressed.</returns>
		/// <param name="id">The index inside the button array.</param>
		public bool GetButton(int id)
		{
			if (id < 0 || id >= buttons.Length) return false;
			return buttons[id].GetButton();
		}


		/// <returns>True if the button has been released in the current frame.</returns>
		/// <param name="tag">Tag the name that identifies a button.</param>
		public bool GetButtonUp(string tag)
		{
			foreach (Button button in buttons)
				if (button.tag == tag)
					return button.GetButtonUp();

			return false;
		}


		/// <returns>True if the button has been released in the current frame.</returns>
		/// <param name="id">The index inside the button array.</param>
		public bool GetButtonUp(int id)
		{
			if (id < 0 || id >= buttons.Length) return false;
			return buttons[id].GetButtonUp();
		}


		/// <returns>True if the toggle status is active.</returns>
		/// <param name="tag">Tag the name that identifies a toggle.</param>
		[System.Obsolete("Using this way to monitor a toggle button isn't efficient. Use the event-based approach registering a listener to VirtualJoystick.OnToggleChanged")]
		public bool GetToggle(string tag)
		{
			foreach (Toggle toggle in toggles)
				if (toggle.tag == tag)
					return toggle.status;

			return false;
		}


		/// <returns>True if the toggle status is active.</returns>
		/// <param name="id">The index inside the toggle array.</param>
		[System.Obsolete("Using this way to monitor a toggle button isn't efficient. Use the event-based approach registering a listener to VirtualJoystick.OnToggleChanged")]
		public bool GetToggle(int id)
		{
			if (id < 0 || id >= toggles.Length) return false;
			return toggles[id].status;
		}

		#endregion





		#region Drawing callbacks


		void DrawAnalogPad(AnalogPad pad)
		{
			if (pad.visible == false) return;

			if (pad.drawArea.width <= 0 || pad.drawArea.height <= 0) return;
			// A control is skipped once its anchored edge reaches the right or bottom screen
			// border. Which edge is tested follows the anchor column or row. Off-left or off-top
			// positions are never skipped here.
			if (pad.drawArea.x + pad.drawArea.width >= Screen.width
				&& (pad.anchorPoint == VJAnchorPoint.BottomLeft || pad.anchorPoint == VJAnchorPoint.CenterLeft || pad.anchorPoint == VJAnchorPoint.TopLeft)) return;
			if (pad.drawArea.x + pad.drawArea.width * 0.5f >= Screen.width
				&& (pad.anchorPoint == VJAnchorPoint.BottomCenter || pad.anchorPoint == VJAnchorPoint.Center || pad.anchorPoint == VJAnchorPoint.TopCenter)) return;
			if (pad.drawArea.x >= Screen.width
				&& (pad.anchorPoint == VJAnchorPoint.BottomRight || pad.anchorPoint == VJAnchorPoint.CenterRight || pad.anchorPoint == VJAnchorPoint.TopRight)) return;
			if (pad.drawArea.y + pad.drawArea.height >= Screen.height
				&& (pad.anchorPoint == VJAnchorPoint.TopLeft || pad.anchorPoint == VJAnchorPoint.TopCenter || pad.anchorPoint == VJAnchorPoint.TopRight)) return;
			if (pad.drawArea.y + pad.drawArea.height * 0.5f >= Screen.height
				&& (pad.anchorPoint == VJAnchorPoint.CenterLeft || pad.anchorPoint == VJAnchorPoint.Center || pad.anchorPoint == VJAnchorPoint.CenterRight)) return;
			if (pad.drawArea.y >= Screen.height
				&& (pad.anchorPoint == VJAnchorPoint.BottomLeft || pad.anchorPoint == VJAnchorPoint.BottomCenter || pad.anchorPoint == VJAnchorPoint.BottomRight)) return;

			// Saves the caller's GUI.depth so it is restored after drawing and other OnGUI code
			// keeps its own depth.
			int previousDepth = GUI.depth;
			GUI.depth = startingGUILayer;

			GUI.Label(pad.drawArea, pad.analogPadFrame);

			GUI.depth += 1;

			// The lever is drawn at half the frame size, offset by a quarter, so it is centred at
			// rest. Each axis unit moves it 1.8 quarters. Example: a width of 200 gives insetX 50, a
			// 100-wide lever at x + 50, and a 90-pixel shift at full right.
			float insetX = pad.drawArea.width * 0.25f;
			float insetY = pad.drawArea.height * 0.25f;

			GUI.Label(new Rect(pad.drawArea.x + insetX + (insetX * 1.8f) * pad.GetAxis(VJAxis.Horizontal),
				(pad.drawArea.y + insetY) - (insetY * 1.8f) * pad.GetAxis(VJAxis.Vertical),
				pad.drawArea.width * 0.5f,
				pad.drawArea.height * 0.5f), pad.analogPadLever);

			GUI.depth = previousDepth;

		}


		void DrawButton(Button button)
		{
			if (button.draw == false) return;

			if (button.drawArea.width <= 0 || button.drawArea.height <= 0) return;
			if (button.drawArea.x + button.drawArea.width >= Screen.width
				&& (button.anchorPoint == VJAnchorPoint.BottomLeft || button.anchorPoint == VJAnchorPoint.CenterLeft || button.anchorPoint == VJAnchorPoint.TopLeft)) return;
			if (button.drawArea.x + button.drawArea.width * 0.5f >= Screen.width
				&& (button.anchorPoint == VJAnchorPoint.BottomCenter || button.anchorPoint == VJAnchorPoint.Center || button.anchorPoint == VJAnchorPoint.TopCenter)) return;
			if (button.drawArea.x >= Screen.width
				&& (button.anchorPoint == VJAnchorPoint.BottomRight || button.anchorPoint == VJAnchorPoint.CenterRight || button.anchorPoint == VJAnchorPoint.TopRight)) return;
			if (button.drawArea.y + button.drawArea.height >= Screen.height
				&& (button.anchorPoint == VJAnchorPoint.TopLeft || button.anchorPoint == VJAnchorPoint.TopCenter || button.anchorPoint == VJAnchorPoint.TopRight)) return;
			if (button.drawArea.y + button.drawArea.height * 0.5f >= Screen.height
				&& (button.anchorPoint == VJAnchorPoint.CenterLeft || button.anchorPoint == VJAnchorPoint.Center || button.anchorPoint == VJAnchorPoint.CenterRight)) return;
			if (button.drawArea.y >= Screen.height
				&& (button.anchorPoint == VJAnchorPoint.BottomLeft || button.anchorPoint == VJAnchorPoint.BottomCenter || button.anchorPoint == VJAnchorPoint.BottomRight)) return;

			int previousDepth = GUI.depth;
			GUI.depth = startingGUILayer;

			GUI.Label(button.drawArea, button.appearance);

			if (button.drawTag)
			{
				GUI.depth += 1;
				GUISkin skin = GUI.skin;
				GUISkin nskin = skin;
				TextAnchor alignment = skin.label.alignment;
				nskin.label.alignment = TextAnchor.MiddleCenter;
				GUI.skin = nskin;
				GUI.Label(button.drawArea, button.tag);
				GUI.skin = skin;
				skin.label.alignment = alignment;
			}

			GUI.depth = previousDepth;

		}


		void DrawToggle(Toggle toggle)
		{
			if (toggle.draw == false) return;

			if (toggle.drawArea.width <= 0 || toggle.drawArea.height <= 0) return;
			if (toggle.drawArea.x + toggle.drawArea.width >= Screen.width
				&& (toggle.anchorPoint == VJAnchorPoint.BottomLeft || toggle.anchorPoint == VJAnchorPoint.CenterLeft || toggle.anchorPoint == VJAnchorPoint.TopLeft)) return;
			if (toggle.drawArea.x + toggle.drawArea.width * 0.5f >= Screen.width
				&& (toggle.anchorPoint == VJAnchorPoint.BottomCenter || toggle.anchorPoint == VJAnchorPoint.Center || toggle.anchorPoint == VJAnchorPoint.TopCenter)) return;
			if (toggle.drawArea.x >= Screen.width
				&& (toggle.anchorPoint == VJAnchorPoint.BottomRight || toggle.anchorPoint == VJAnchorPoint.CenterRight || toggle.anchorPoint == VJAnchorPoint.TopRight)) return;
			if (toggle.drawArea.y + toggle.drawArea.height >= Screen.height
				&& (toggle.anchorPoint == VJAnchorPoint.TopLeft || toggle.anchorPoint == VJAnchorPoint.TopCenter || toggle.anchorPoint == VJAnchorPoint.TopRight)) return;
			if (toggle.drawArea.y + toggle.drawArea.height * 0.5f >= Screen.height
				&& (toggle.anchorPoint == VJAnchorPoint.CenterLeft || toggle.anchorPoint == VJAnchorPoint.Center || toggle.anchorPoint == VJAnchorPoint.CenterRight)) return;
			if (toggle.drawArea.y >= Screen.height
				&& (toggle.anchorPoint == VJAnchorPoint.BottomLeft || toggle.anchorPoint == VJAnchorPoint.BottomCenter || toggle.anchorPoint == VJAnchorPoint.BottomRight)) return;


			int previousDepth = GUI.depth;
			GUI.depth = startingGUILayer;
			GUI.Label(toggle.drawArea, toggle.status == true ? toggle.appearanceON : toggle.appearanceOFF);


			GUI.depth = previousDepth;

		}


		/// <summary>
		/// Takes GUI coordinates, with y measured from the top. It is true if any fixed pad, button
		/// or toggle covers the point.
		/// </summary>
		bool ControlsProbe(float x, float y)
		{
			foreach (AnalogPad pad in analogPads)
				if (pad.PingArea(x, y))
					return true;

			foreach (Button button in buttons)
				if (button.PingArea(x, y))
					return true;

			foreach (Toggle toggle in toggles)
				if (toggle.PingArea(x, y))
					return true;

			return false;
		}


		#endregion





		#region Controls implementation


		public interface IVJControl
		{
			void Init();
			bool Bind(int id);
			void UnBind();
			bool PingArea(float x, float y);
		}


		public interface IPad
		{
			float GetAxis(VJAxis axis);
			Vector2 GetAxes();
		}


		[System.Serializable]
		public sealed class AnalogPad : IPad, IVJControl
		{
			public string tag;
			public bool draw = true;
			public Texture2D analogPadFrame;
			public Texture2D analogPadLever;
			public VJDrawMode drawMode;
			public VJOrigin positionOrigin;
			public VJAnchorPoint anchorPoint;
			public bool relativePositioning;
			public bool relativeScaling;
			public Rect analogPadDrawArea;

			Vector2 _position;
			[System.NonSerialized]
			public int touchBind = -1;
			Rect _drawArea;
			public Rect drawArea
			{
				get { return _drawArea; }
			}
			bool currentlyDrawing = false;


			public Vector2 position
			{
				set
				{
					// Keeps the stick inside the unit circle. Example: (0.8, 0.9) has magnitude
					// about 1.204 and becomes about (0.664, 0.747). Values already inside are kept
					// as they are.
					if (value.magnitude > 1.0f)
					{
						_position = value.normalized;
					}
					else
						_position = value;
				}
			}


			public bool visible
			{
				// AlwaysShow pads are visible even when draw is false. Other modes need draw and a
				// current finger binding.
				get { return drawMode == VJDrawMode.AlwaysShow || (draw && currentlyDrawing); }
			}


			public void Init()
			{
				_position = Vector2.zero;
				CalculateDrawArea(analogPadDrawArea.x, analogPadDrawArea.y);
			}


			/// <summary>
			/// Ties an analog pad to a single finger, using a custom position for drawing.
			/// </summary>
			/// <returns>If true the analog pad was unbinded and the function succeeded.</returns>
			/// <remarks>This is to be used when the position of the control to draw is to be calculated in real-time.</remarks>
			/// <param name="id">The Touch.fingerId to bind the control to.</param>
			/// <param name="xPos">An x coordinate in the range [0, 1] the actual X coordinate depends on pivoting settings.</param>
			/// <param name="yPos">An y coordinate in the range [0, 1].</param>
			public bool Bind(int id, float xPos, float yPos)
			{
				// A pad holds one finger at a time. A second Bind leaves the existing binding
				// untouched and returns false.
				if (touchBind != -1)
					return false;

				touchBind = id;

				// AlwaysShow pads keep the area computed in Init. Other modes recompute it at the
				// given point and show only while bound.
				if (drawMode != VJDrawMode.AlwaysShow)
				{
					CalculateDrawArea(xPos, yPos);
					currentlyDrawing = true;
				}

				return true;
			}


			/// <summary>
			/// Binds an analog pad to a single finger.
			/// </summary>
			/// <returns>If true the analog pad was unbinded and the function succeeded.</returns>
			/// <param name="id">The Touch.fingerId to bind the control to.</param>
			public bool Bind(int id)
			{
				return Bind(id, 0.0f, 0.0f);
			}


			/// <summary>
			/// Releases the analog pad from the finger the formerly set using the dedicated function.
			/// </summary>
			public void UnBind()
			{
				_position = Vector2.zero;
				touchBind = -1;

				if (drawMode != VJDrawMode.AlwaysShow)
				{
					currentlyDrawing = false;
				}
			}


			/// <summary>
			/// Utility function to quickly know if a point is inside its draw area.
			/// </summary>
			/// <returns>If true the controls were pinged inside the analog pad's draw area.</returns>
			/// <param name="x">An x coordinate external to the pad control.</param>
			/// <param name="y">An y coordinate external to the pad control.</param>
			public bool PingArea(float x, float y)
			{
				// Non-AlwaysShow pads never claim a point, so popup pads do not block each other
				// in ControlsProbe.
				if (drawMode != VJDrawMode.AlwaysShow)
					return false;

				return _drawArea.Contains(new Vector2(x, y));
			}


			/// <summary>
			/// Gets the analog pad axis.
			/// </summary>
			/// <returns>A value between -1 and 1, depending the position is computed as 0.0f for 0 degrees, 0.5f (or -0.5f) for 45, 1.0f (or -1.0f) to 90 and so on (reverse sign for negative counterclockwise rotation)</returns>
			/// <param name="axis">VJAxis.Horizontal or VJAxis.Vertical.</param>
			public float GetAxis(VJAxis axis)
			{
				if (axis == VJAxis.Horizontal)
					return _position.x;
				else if (axis == VJAxis.Vertical)
					return _position.y;
				else
					return 0.0f;
			}


			/// <summary>
			/// Gets the both the analog pad axes.
			/// </summary>
			/// <returns>A Vector2 with the values read on the horizontal and vertical axes, between -1 and 1.</returns>
			public Vector2 GetAxes()
			{
				return _position;
			}


			#region privates

			/// <summary>
			/// Screen size is read here, and this runs only from Init and Bind. Areas stay fixed
			/// until InitAll runs again or a popup rebinds.
			/// </summary>
			void CalculateDrawArea(float xPos, float yPos)
			{
				_drawArea = new Rect();
				// Relative positions are screen fractions clamped to [0, 1]. The origin chooses
				// which edges they are measured from. Example: TopRight with x 0.1 on a 1920-wide
				// screen gives x = 1920 - 192 = 1728.
				if (relativePositioning)
				{
					switch (positionOrigin)
					{
						case VJOrigin.TopRight:
							_drawArea.x = Screen.width - (Screen.width * Mathf.Clamp(xPos, 0.0f, 1.0f));
							_drawArea.y = Screen.height * Mathf.Clamp(yPos, 0.0f, 1.0f);
							break;

						case VJOrigin.BottomLeft:
							_drawArea.x = Screen.width * Mathf.Clamp(xPos, 0.0f, 1.0f);
							_drawArea.y = Screen.height - (Screen.height * Mathf.Clamp(yPos, 0.0f, 1.0f));
							break;

						case VJOrigin.BottomRight:
							_drawArea.x = Screen.width - (Screen.width * Mathf.Clamp(xPos, 0.0f, 1.0f));
							_drawArea.y = Screen.height - (Screen.height * Mathf.Clamp(yPos, 0.0f, 1.0f));
							break;

						default:
							_drawArea.x = Screen.width * Mathf.Clamp(xPos, 0.0f, 1.0f);
							_drawArea.y = Screen.height * Mathf.Clamp(yPos, 0.0f, 1.0f);
							break;
					}
				}
				else
				{
					// Absolute positions are pixels from the chosen origin. Example: BottomLeft
					// with y 150 on a 1080-high screen gives y = 930.
					switch (positionOrigin)
					{
						case VJOrigin.TopRight:
							_drawArea.x = Screen.width - xPos;
							_drawArea.y = yPos;
							break;

						case VJOrigin.BottomLeft:
							_drawArea.x = xPos;
							_drawArea.y = Screen.height - yPos;
							break;

						case VJOrigin.BottomRight:
							_drawArea.x = Screen.width - xPos;
							_drawArea.y = Screen.height - yPos;
							break;

						default:
							_drawArea.x = xPos;
							_drawArea.y = yPos;
							break;
					}
				}

				// Relative size is a clamped fraction of the shorter screen side, with height
				// taken from the frame texture's aspect ratio. The height field is ignored in this
				// mode. Example: 1920x1080 with fraction 0.2 gives width 216, and a 256x128
				// texture gives height 108.
				if (relativeScaling)
				{
					// The frame texture must be assigned when relativeScaling is on.
					float aspectRatio = (float)analogPadFrame.width / (float)analogPadFrame.height;
					int width = Screen.width < Screen.height ? Screen.width : Screen.height;
					_drawArea.width = width * Mathf.Clamp(analogPadDrawArea.width, 0.0f, 1.0f);
					_drawArea.height = _drawArea.width / aspectRatio;
				}
				else
				{
					_drawArea.width = analogPadDrawArea.width;
					_drawArea.height = analogPadDrawArea.height;
				}

				// Shifts the rect so the chosen anchor sits on the computed point. Example: Center
				// with 200x200 at (500, 300) gives a top-left corner of (400, 200).
				switch (anchorPoint)
				{
					case VJAnchorPoint.TopLeft:
						break;

					case VJAnchorPoint.TopCenter:
						_drawArea.x -= _drawArea.width * 0.5f;
						break;

					case VJAnchorPoint.TopRight:
						_drawArea.x -= _drawArea.width;
						break;

					case VJAnchorPoint.CenterLeft:
						_drawArea.y -= _drawArea.height * 0.5f;
						break;

					case VJAnchorPoint.Center:
						_drawArea.y -= _drawArea.height * 0.5f;
						_drawArea.x -= _drawArea.width * 0.5f;
						break;

					case VJAnchorPoint.CenterRight:
						_drawArea.y -= _drawArea.height * 0.5f;
						_drawArea.x -= _drawArea.width;
						break;

					case VJAnchorPoint.BottomLeft:
						_drawArea.y -= _drawArea.height;
						break;

					case VJAnchorPoint.BottomCenter:
						_drawArea.y -= _drawArea.height;
						_drawArea.x -= _drawArea.width * 0.5f;
						break;

					case VJAnchorPoint.BottomRight:
						_drawArea.y -= _drawArea.height;
						_drawArea.x -= _drawArea.width;
						break;
				}
			}
			#endregion
		}
		#endregion





		#region Button implementation


		public interface IButton
		{
			bool GetButtonDown();
			bool GetButton();
			bool GetButtonUp();
		}


		[System.Serializable]
		public sealed class Button : IButton, IVJControl
		{
			public bool draw;
			public string tag;
			public Texture2D appearance;
			public bool drawTag;
			public VJOrigin positionOrigin;
			public VJAnchorPoint anchorPoint;
			public bool relativePositioning;
			public bool relativeScaling;
			public Rect buttonDrawArea;

			/// <summary>
			/// Pressed state as of the last Step, compared with the current state to detect edges.
			/// </summary>
			bool _pressedLastFrame;
			bool _pressedNow;
			[System.NonSerialized]
			public int touchBind = -1;
			Rect _drawArea;
			public Rect drawArea
			{
				get { return _drawArea; }
			}

			Vector2 _touchCoords;

			public void Init()
			{
				_pressedLastFrame = _pressedNow = false;
				_touchCoords = Vector2.zero;
				CalculateDrawArea();
			}


			/// <summary>
			/// Ties a button to a single finger, once bounded buttons receive constant pressing state until released.
			/// </summary>
			/// <returns>If true the button was unbinded "pressed" and the function succeeded, so pressing lasts until finger is released or its touch position is moved outside the button draw area.</returns>
			/// <param name="fingerID">The Touch.fingerId to bind the control to.</param>
			public bool Bind(int fingerID)
			{
				if (touchBind != -1)
					return false;

				touchBind = fingerID;
				// Binding is the press. It stays down until UnBind, whatever the finger does in
				// between.
				_pressedNow = true;

				return true;
			}


			/// <summary>
			/// Releases the button from the finger the formerly set using the dedicated function.
			/// </summary>
			public void UnBind()
			{
				touchBind = -1;
				_pressedNow = false;
			}


			/// <summary>
			/// Utility function to quickly know if a point is inside its draw area.
			/// </summary>
			/// <returns>If true the controls were pinged inside the button's draw area.</returns>
			/// <param name="x">An x coordinate external to the pad control.</param>
			/// <param name="y">An y coordinate external to the pad control.</param>
			public bool PingArea(float x, float y)
			{
				return _drawArea.Contains(new Vector2(x, y));
			}


			/// <summary>
			/// Should be called only by the VirtualJoystick LateUpdate function.
			/// </summary>
			public void Step()
			{
				// Must run once per frame after input handling. Otherwise down and up edges would
				// last longer or be missed.
				_pressedLastFrame = _pressedNow;
			}


			/// <summary>
			/// Should be called only by the VirtualJoystick Update function.
			/// </summary>
			/// <param name="coords">The last registered position for current bind.</param>
			public void TouchCoords(Vector2 coords)
			{
				_touchCoords = coords;
			}


			#region Status getters


			/// <returns>True if the button has been pressed in the current frame.</returns>
			public bool GetButtonDown()
			{
				// Edge test against the state saved by the last Step. It is true only in the frame
				// the press was recorded.
				return _pressedLastFrame == false && _pressedNow;
			}


			/// <returns>True if the button is being pressed.</returns>
			public bool GetButton()
			{
				return _pressedNow;
			}


			/// <returns>True if the button has been released in the current frame.</returns>
			public bool GetButtonUp()
			{
				// A release counts only if the position recorded at release lay inside the
				// draw area. Edges are inclusive here, and y is flipped from touch space to GUI
				// space.
				bool released = _pressedLastFrame && _pressedNow == false;
				if (released == false) return false;

				return _touchCoords.x >= _drawArea.x && _touchCoords.x <= _drawArea.x + _drawArea.width
					&& Screen.height - _touchCoords.y >= _drawArea.y && Screen.height - _touchCoords.y <= _drawArea.y + _drawArea.height;
			}



			#endregion

			#region privates

			/// <summary>
			/// Uses the same placement rules as the pad, with the x and y of buttonDrawArea as the
			/// position.
			/// </summary>
			void CalculateDrawArea()
			{
				_drawArea = new Rect();
				if (relativePositioning)
				{
					switch (positionOrigin)
					{
						case VJOrigin.TopRight:
							_drawArea.x = Screen.width - (Screen.width * Mathf.Clamp(buttonDrawArea.x, 0.0f, 1.0f));
							_drawArea.y = Screen.height * Mathf.Clamp(buttonDrawArea.y, 0.0f, 1.0f);
							break;

						case VJOrigin.BottomLeft:
							_drawArea.x = Screen.width * Mathf.Clamp(buttonDrawArea.x, 0.0f, 1.0f);
							_drawArea.y = Screen.height - (Screen.height * Mathf.Clamp(buttonDrawArea.y, 0.0f, 1.0f));
							break;

						case VJOrigin.BottomRight:
							_drawArea.x = Screen.width - (Screen.width * Mathf.Clamp(buttonDrawArea.x, 0.0f, 1.0f));
							_drawArea.y = Screen.height - (Screen.height * Mathf.Clamp(buttonDrawArea.y, 0.0f, 1.0f));
							break;

						default:
							_drawArea.x = Screen.width * Mathf.Clamp(buttonDrawArea.x, 0.0f, 1.0f);
							_drawArea.y = Screen.height * Mathf.Clamp(buttonDrawArea.y, 0.0f, 1.0f);
							break;
					}
				}
				else
				{
					switch (positionOrigin)
					{
						case VJOrigin.TopRight:
							_drawArea.x = Screen.width - buttonDrawArea.x;
							_drawArea.y = buttonDrawArea.y;
							break;

						case VJOrigin.BottomLeft:
							_drawArea.x = buttonDrawArea.x;
							_drawArea.y = Screen.height - buttonDrawArea.y;
							break;

						case VJOrigin.BottomRight:
							_drawArea.x = Screen.width - buttonDrawArea.x;
							_drawArea.y = Screen.height - buttonDrawArea.y;
							break;

						default:
							_drawArea.x = buttonDrawArea.x;
							_drawArea.y = buttonDrawArea.y;
							break;
					}
				}

				if (relativeScaling)
				{
					// With relativeScaling on, the appearance texture supplies the aspect ratio
					// and must be assigned.
					float aspectRatio = (float)appearance.width / (float)appearance.height;
					int width = Screen.width < Screen.height ? Screen.width : Screen.height;
					_drawArea.width = width * Mathf.Clamp(buttonDrawArea.width, 0.0f, 1.0f);
					_drawArea.height = _drawArea.width / aspectRatio;
				}
				else
				{
					_drawArea.width = buttonDrawArea.width;
					_drawArea.height = buttonDrawArea.height;
				}

				switch (anchorPoint)
				{
					case VJAnchorPoint.TopLeft:
						break;

					case VJAnchorPoint.TopCenter:
						_drawArea.x -= _drawArea.width * 0.5f;
						break;

					case VJAnchorPoint.TopRight:
						_drawArea.x -= _drawArea.width;
						break;

					case VJAnchorPoint.CenterLeft:
						_drawArea.y -= _drawArea.height * 0.5f;
						break;

					case VJAnchorPoint.Center:
						_drawArea.y -= _drawArea.height * 0.5f;
						_drawArea.x -= _drawArea.width * 0.5f;
						break;

					case VJAnchorPoint.CenterRight:
						_drawArea.y -= _drawArea.height * 0.5f;
						_drawArea.x -= _drawArea.width;
						break;

					case VJAnchorPoint.BottomLeft:
						_drawArea.y -= _drawArea.height;
						break;

					case VJAnchorPoint.BottomCenter:
						_drawArea.y -= _drawArea.height;
						_drawArea.x -= _drawArea.width * 0.5f;
						break;

					case VJAnchorPoint.BottomRight:
						_drawArea.y -= _drawArea.height;
						_drawArea.x -= _drawArea.width;
						break;
				}
			}
			#endregion
		}
		#endregion





		#region Toggle implementation


		[System.Serializable]
		public sealed class Toggle : IVJControl
		{
			public bool draw;
			public string tag;
			public Texture2D appearanceON;
			public Texture2D appearanceOFF;
			public VJOrigin positionOrigin;
			public VJAnchorPoint anchorPoint;
			public bool relativePositioning;
			public bool relativeScaling;
			public Rect toggleDrawArea;

			/// <summary>
			/// Starts false on every Init, and only a release inside the area changes it.
			/// </summary>
			bool _status;
			[System.NonSerialized]
			public int touchBind = -1;
			Rect _drawArea;
			public Rect drawArea
			{
				get { return _drawArea; }
			}

			Vector2 _touchCoords;

			public bool status
			{ get { return _status; } }


			public void Init()
			{
				_status = false;

				CalculateDrawArea();
			}


			/// <summary>
			/// Ties a toggle to a single finger.
			/// </summary>
			/// <returns>If true the control was "pressed" and the function succeeded.</returns>
			/// <param name="id">The Touch.fingerId to bind the control to.</param>
			public bool Bind(int id)
			{
				if (touchBind != -1)
					return false;

				touchBind = id;
				return true;
			}


			/// <summary>
			/// Releases the switch from the finger the formerly set using the dedicated function.
			/// </summary>
			public void UnBind()
			{
				// true "toggle" state is set only if the touch ended inside the control area.
				if (_touchCoords.x >= _drawArea.x && _touchCoords.x <= _drawArea.x + _drawArea.width
					&& Screen.height - _touchCoords.y >= _drawArea.y && Screen.height - _touchCoords.y <= _drawArea.y + _drawArea.height)
				{
					// Each qualifying release flips the status once. A release outside the area
					// leaves it unchanged.
					_status = !_status;
				}

				touchBind = -1;
			}


			/// <summary>
			/// Utility function to quickly know if a point is inside its draw area.
			/// </summary>
			/// <returns>If true the controls were pinged inside the button's draw area.</returns>
			/// <param name="x">An x coordinate external to the pad control.</param>
			/// <param name="y">An y coordinate external to the pad control.</param>
			public bool PingArea(float x, float y)
			{
				return _drawArea.Contains(new Vector2(x, y));
			}


			/// <summary>
			/// Should be called only by the VirtualJoystick Update function.
			/// </summary>
			/// <param name="coords">The last registered position for current bind.</param>
			public void TouchCoords(Vector2 coords)
			{
				_touchCoords = coords;
			}


			#region privates


			/// <summary>
			/// Uses the same placement rules as the pad, with the x and y of toggleDrawArea as the
			/// position.
			/// </summary>
			void CalculateDrawArea()
			{
				_drawArea = new Rect();
				if (relativePositioning)
				{
					switch (positionOrigin)
					{
						case VJOrigin.TopRight:
							_drawArea.x = Screen.width - (Screen.width * Mathf.Clamp(toggleDrawArea.x, 0.0f, 1.0f));
							_drawArea.y = Screen.height * Mathf.Clamp(toggleDrawArea.y, 0.0f, 1.0f);
							break;

						case VJOrigin.BottomLeft:
							_drawArea.x = Screen.width * Mathf.Clamp(toggleDrawArea.x, 0.0f, 1.0f);
							_drawArea.y = Screen.height - (Screen.height * Mathf.Clamp(toggleDrawArea.y, 0.0f, 1.0f));
							break;

						case VJOrigin.BottomRight:
							_drawArea.x = Screen.width - (Screen.width * Mathf.Clamp(toggleDrawArea.x, 0.0f, 1.0f));
							_drawArea.y = Screen.height - (Screen.height * Mathf.Clamp(toggleDrawArea.y, 0.0f, 1.0f));
							break;

						default:
							_drawArea.x = Screen.width * Mathf.Clamp(toggleDrawArea.x, 0.0f, 1.0f);
							_drawArea.y = Screen.height * Mathf.Clamp(toggleDrawArea.y, 0.0f, 1.0f);
							break;
					}
				}
				else
				{
					switch (positionOrigin)
					{
						case VJOrigin.TopRight:
							_drawArea.x = Screen.width - toggleDrawArea.x;
							_drawArea.y = toggleDrawArea.y;
							break;

						case VJOrigin.BottomLeft:
							_drawArea.x = toggleDrawArea.x;
							_drawArea.y = Screen.height - toggleDrawArea.y;
							break;

						case VJOrigin.BottomRight:
							_drawArea.x = Screen.width - toggleDrawArea.x;
							_drawArea.y = Screen.height - toggleDrawArea.y;
							break;

						default:
							_drawArea.x = toggleDrawArea.x;
							_drawArea.y = toggleDrawArea.y;
							break;
					}
				}

				if (relativeScaling)
				{
					// The OFF texture alone sets the aspect ratio, so both states share one area.
					// It must be assigned when relativeScaling is on.
					float aspectRatio = (float)appearanceOFF.width / (float)appearanceOFF.height;
					int width = Screen.width < Screen.height ? Screen.width : Screen.height;
					_drawArea.width = width * Mathf.Clamp(toggleDrawArea.width, 0.0f, 1.0f);
					_drawArea.height = _drawArea.width / aspectRatio;
				}
				else
				{
					_drawArea.width = toggleDrawArea.width;
					_drawArea.height = toggleDrawArea.height;
				}

				switch (anchorPoint)
				{
					case VJAnchorPoint.TopLeft:
						break;

					case VJAnchorPoint.TopCenter:
						_drawArea.x -= _drawArea.width * 0.5f;
						break;

					case VJAnchorPoint.TopRight:
						_drawArea.x -= _drawArea.width;
						break;

					case VJAnchorPoint.CenterLeft:
						_drawArea.y -= _drawArea.height * 0.5f;
						break;

					case VJAnchorPoint.Center:
						_drawArea.y -= _drawArea.height * 0.5f;
						_drawArea.x -= _drawArea.width * 0.5f;
						break;

					case VJAnchorPoint.CenterRight:
						_drawArea.y -= _drawArea.height * 0.5f;
						_drawArea.x -= _drawArea.width;
						break;

					case VJAnchorPoint.BottomLeft:
						_drawArea.y -= _drawArea.height;
						break;

					case VJAnchorPoint.BottomCenter:
						_drawArea.y -= _drawArea.height;
						_drawArea.x -= _drawArea.width * 0.5f;
						break;

					case VJAnchorPoint.BottomRight:
						_drawArea.y -= _drawArea.height;
						_drawArea.x -= _drawArea.width;
						break;
				}
			}
			#endregion
		}
		#endregion

	}
}
