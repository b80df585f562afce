using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A short on-screen log of scene changes and the like, drawn by DrawDebugText.
/// </summary>
public static class DebugText {

	private const int MAX_LINES = 30;
	private static readonly List<string> lines = new List<string>();

	/// <summary>Adds a line, dropping the oldest beyond MAX_LINES; toConsole also writes it to the log.</summary>
	public static void PushLog(string text, bool toConsole = true) {
		lines.Add(text);
		if (lines.Count > MAX_LINES) {
			lines.RemoveAt(0);
		}
		if (toConsole) {
			Debug.Log(text);
		}
	}

	public static void Clear() {
		lines.Clear();
	}

	/// <summary>Draws the lines from OnGUI, one under another, starting at rect.</summary>
	public static void RenderLog(Rect rect, Color color) {
		GUIStyle style = new GUIStyle();
		style.normal.textColor = color;
		GUI.Label(rect, string.Join("\n", lines.ToArray()), style);
	}
}
