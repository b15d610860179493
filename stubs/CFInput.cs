// Stand-in for the Control Freak touch and keyboard input (CFInput): it answers from the input state that
// the host sets each frame.
using System.Collections.Generic;
using UnityEngine;

public static class CFInput {
	// Set by the host: what is held, what was pressed in this frame, and the axes.
	public static HashSet<string> held = new HashSet<string>(), pressed = new HashSet<string>();
	public static Dictionary<string, float> axes = new Dictionary<string, float>();

	public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0; }
	public static bool GetKey(KeyCode key) { return held.Contains(key.ToString()); }
	public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key.ToString()); }
	public static bool GetButton(string name) { return held.Contains(name); }
	public static bool GetButtonDown(string name) { return pressed.Contains(name); }
}
