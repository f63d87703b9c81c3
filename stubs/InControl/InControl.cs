// Stand-in for the InControl input library: one device whose controls take what the start holds
// each time InputManager.Update runs. It reads no real controller.
using System;
using System.Collections.Generic;

namespace InControl {

	public enum InputControlType {
		LeftStickX,
		LeftStickY,
		Action1,
		Action2,
		Action3,
		Action4,
		Start
	}

	public class InputControl {

		public float Value;
		public bool IsPressed;

		/// <summary>
		/// True for the one update after the control went down.
		/// </summary>
		public bool WasPressed;

		internal void Take(float value) {
			WasPressed = value != 0.0f && !IsPressed;
			IsPressed = value != 0.0f;
			Value = value;
		}

		public static implicit operator float(InputControl control) {
			return control.Value;
		}
	}

	public class InputDevice {

		readonly Dictionary<InputControlType, InputControl> _controls = new Dictionary<InputControlType, InputControl>();

		public InputControl GetControl(InputControlType type) {
			if (!_controls.TryGetValue(type, out InputControl control)) {
				control = _controls[type] = new InputControl();
			}
			return control;
		}

		public InputControl LeftStickX { get { return GetControl(InputControlType.LeftStickX); } }
		public InputControl LeftStickY { get { return GetControl(InputControlType.LeftStickY); } }
		public InputControl Action1 { get { return GetControl(InputControlType.Action1); } }
		public InputControl Action2 { get { return GetControl(InputControlType.Action2); } }
		public InputControl Action3 { get { return GetControl(InputControlType.Action3); } }
		public InputControl Action4 { get { return GetControl(InputControlType.Action4); } }
	}

	public static class InputManager {

		public static bool InvertYAxis;

		/// <summary>
		/// What the player holds now, by control; the start sets it.
		/// </summary>
		public static readonly Dictionary<InputControlType, float> held = new Dictionary<InputControlType, float>();

		public static InputDevice ActiveDevice { get; private set; } = new InputDevice();

		public static void Setup() {
			ActiveDevice = new InputDevice();
		}

		public static void Update() {
			foreach (InputControlType type in Enum.GetValues<InputControlType>()) {
				held.TryGetValue(type, out float value);
				if (type == InputControlType.LeftStickY && InvertYAxis) {
					value = -value;
				}
				ActiveDevice.GetControl(type).Take(value);
			}
		}

		internal static void Reset() {
			held.Clear();
			InvertYAxis = false;
			ActiveDevice = new InputDevice();
		}
	}
}
