using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using InControl;
using UnityEngine;

/// <summary>
/// Plays typed lines on the scenes and prints the screen, for the start and the tests alike.
/// </summary>
public static class Session {

	/// <summary>
	/// An empty world with the scenes registered and Splash loaded.
	/// </summary>
	public static void Begin() {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset();
		Scenes.Register();
		Engine.LoadNow("Splash");
	}

	/// <summary>
	/// Plays a line "[N] [token ...]": N frames (1 if left out) with the tokens' controls held;
	/// one-shot tokens act on the first of them.
	/// </summary>
	public static void Apply(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int frames = 1;
		int first = 0;
		if (words.Length > 0 && int.TryParse(words[0], out frames)) {
			first = 1;
		} else {
			frames = 1;
		}
		InputManager.held.Clear();
		List<Action> once = new List<Action>();
		for (int i = first; i < words.Length; i++) {
			string[] token = words[i].Split('=', 2);
			string value = token.Length > 1 ? token[1] : string.Empty;
			switch (token[0]) {
			case "Action1": case "Action2": case "Action3": case "Action4": case "Start":
				InputManager.held[Enum.Parse<InputControlType>(token[0])] = 1.0f;
				break;
			case "LeftStickX": case "LeftStickY":
				InputManager.held[Enum.Parse<InputControlType>(token[0])] = float.Parse(value);
				break;
			case "P": case "Escape":
				KeyCode key = Enum.Parse<KeyCode>(token[0]);
				once.Add(() => Engine.Press(key));
				break;
			case "Menu":
				once.Add(OuyaSDK.MenuButtonUp);
				break;
			case "Click":
				once.Add(() => Click(value));
				break;
			case "Player":
				PlayJamUnity.PlayJamServices.signedInPlayer = value;
				break;
			case "Offline": case "Online":
				PlayJamUnity.PlayJamServices.online = token[0] == "Online";
				break;
			default:
				Console.WriteLine("Unknown token " + words[i]);
				break;
			}
		}
		for (int frame = 0; frame < frames && !Engine.quit; frame++) {
			if (frame == 0) {
				once.ForEach(action => action());
			}
			Engine.Frame();
		}
	}

	static void Click(string name) {
		GameObject target = GameObject.Find(name);
		tk2dUIItem item = target == null ? null : target.GetComponent<tk2dUIItem>();
		if (item == null) {
			Console.WriteLine("Nothing to click named " + name);
		} else {
			item.Click();
		}
	}

	static string Number(float value) {
		return value.ToString("0.##");
	}

	/// <summary>
	/// The scene and frame, then each active object as name@(x,y) with what it shows.
	/// </summary>
	public static string Screen() {
		List<string> rows = new List<string>();
		Dictionary<string, int> repeats = new Dictionary<string, int>();
		foreach (GameObject shown in Engine.sceneObjects) {
			Vector3 position = shown.transform.position;
			string row = shown.name + "@(" + Number(position.x) + "," + Number(position.y) + ")";
			tk2dTextMesh text = shown.GetComponent<tk2dTextMesh>();
			tk2dBaseSprite sprite = shown.GetComponent<tk2dBaseSprite>();
			Vector3 scale = shown.transform.localScale;
			if (text != null || sprite != null) {
				Color color = text != null ? text.color : sprite.color;
				Vector3 meshScale = text != null ? text.scale : sprite.scale;
				scale = new Vector3(scale.x * meshScale.x, scale.y * meshScale.y, 1.0f);
				float alpha = Mathf.Clamp(color.a, 0.0f, 1.0f);
				if (text != null && alpha > 0.0f && text.text != string.Empty) {
					row += " \"" + text.text + "\"";
				}
				if (alpha != 1.0f) {
					row += " alpha " + Number(alpha);
				}
			}
			if (scale.x != 1.0f || scale.y != 1.0f) {
				row += " scale (" + Number(scale.x) + "," + Number(scale.y) + ")";
			}
			Renderer renderer = shown.GetComponent<Renderer>();
			if (renderer != null && !renderer.enabled) {
				row += " hidden";
			}
			if (repeats.ContainsKey(row)) {
				repeats[row]++;
			} else {
				repeats[row] = 1;
				rows.Add(row);
			}
		}
		StringBuilder screen = new StringBuilder("== " + Application.loadedLevelName + ", frame " + Time.frameCount);
		foreach (string row in rows) {
			screen.Append("\n" + row + (repeats[row] > 1 ? " x" + repeats[row] : string.Empty));
		}
		return screen.ToString();
	}
}
