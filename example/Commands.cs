// The host's part, in place of Unity's input and frame loop: turns typed commands into touches, drags, keys
// and time, and prints the screen. Every command but wait runs one frame; wait runs as many as its seconds take.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Commands
{
	public static void Run(string line)
	{
		// Passing no separators splits on any whitespace, and dropping empty entries lets extra
		// spaces pass; a blank line gives no words and runs no frame.
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		KeyCode key;
		float seconds;
		if (words[0] == "tap" && words.Length == 2) Tap(words[1]);
		else if (words[0] == "drag" && words.Length == 3) Drag(words[1], words[2]);
		else if (words[0] == "key" && words.Length == 2 && Enum.TryParse(words[1].ToUpper(), out key)) Key(key);
		else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], out seconds)) Wait(seconds);
		else if (words[0] == "show" && words.Length <= 2) Show(words.Length == 2 ? words[1] : null);
		else Console.WriteLine("commands: tap PATH, drag FROM TO, key L|W|Q, wait SECONDS, show [PATH]");
	}

	/// <summary>The first active object of each step's name: the first step anywhere, the rest among the children.</summary>
	public static GameObject Find(string path)
	{
		string[] steps = path.Split('/');
		// GameObject.Find skips objects under inactive parents, and later steps check activeSelf,
		// so "Canvas/MenuPause/Resume" fails while MenuPause is hidden.
		GameObject go = GameObject.Find(steps[0]);
		for (int i = 1; i < steps.Length && go != null; i++)
			go = go.transform.Cast<Transform>().Select(t => t.gameObject).FirstOrDefault(c => c.activeSelf && c.name == steps[i]);
		if (go == null) Console.WriteLine("no active object: " + path);
		return go;
	}

	public static void Tap(string path)
	{
		GameObject target = Find(path);
		if (target == null) return;
		PointerEventData data = new PointerEventData { position = target.transform.position, pressEventCamera = Camera.main };
		// ExecuteHierarchy gives the press to the nearest object at or above target that handles
		// pointer-down and returns that object, or null; the Button is then looked up on that
		// object.
		GameObject taken = ExecuteEvents.ExecuteHierarchy<IPointerDownHandler>(target, data, (h, d) => h.OnPointerDown(d));
		Button button = taken == null ? null : taken.GetComponent<Button>();
		if (button != null && button.enabled && button.onClick != null) button.onClick();
		// Each command ends with one frame, so Update, coroutines, destroys and any scene load
		// that the press queued take effect before the next command.
		Engine.Step();
	}

	public static void Drag(string fromPath, string toPath)
	{
		GameObject from = Find(fromPath);
		// The target is looked up only once the source is found, so at most one missing-object
		// message is printed.
		GameObject to = from == null ? null : Find(toPath);
		if (to == null) return;
		PointerEventData data = new PointerEventData { pointerDrag = from, pointerEnter = to, position = to.transform.position };
		// The whole move is one delta, and drop reaches the target before end drag reaches the
		// source.
		data.delta = to.transform.position - from.transform.position;
		data.pressEventCamera = Camera.main;
		ExecuteEvents.ExecuteHierarchy<IBeginDragHandler>(from, data, (h, d) => h.OnBeginDrag(d));
		ExecuteEvents.ExecuteHierarchy<IDragHandler>(from, data, (h, d) => h.OnDrag(d));
		ExecuteEvents.ExecuteHierarchy<IPointerEnterHandler>(to, data, (h, d) => h.OnPointerEnter(d));
		ExecuteEvents.ExecuteHierarchy<IDropHandler>(to, data, (h, d) => h.OnDrop(d));
		ExecuteEvents.ExecuteHierarchy<IEndDragHandler>(from, data, (h, d) => h.OnEndDrag(d));
		Engine.Step();
	}

	public static void Key(KeyCode key)
	{
		Engine.PressKey(key);
		Engine.Step();
	}

	public static void Wait(float seconds)
	{
		// Counts frames, not game time: wait 2 runs round(2 × 30) = 60 frames, and while paused
		// (timeScale 0) those frames pass with no time.
		for (int i = 0; i < Math.Round(seconds / Engine.FrameLength); i++) Engine.Step();
	}

	public static void Show(string path)
	{
		GameObject go = path == null ? null : Find(path);
		if (path != null && go == null) return;
		// One frame runs before printing, so the listing includes a scene load queued by the last
		// command.
		Engine.Step();
		foreach (GameObject root in path == null ? Engine.Roots.ToArray() : new[] { go }) Print(root, 0);
	}

	static void Print(GameObject go, int depth)
	{
		// An inactive object and its whole subtree are left out.
		if (!go.activeSelf) return;
		string line = new string(' ', 2 * depth) + go.name;
		Text text = go.GetComponent<Text>();
		Image image = go.GetComponent<Image>();
		// Text is shown quoted and a sprite name in brackets, so the Main scene's Play button
		// prints as "  Play [play]" at depth 1.
		if (text != null) line += " \"" + text.text + "\"";
		if (image != null && image.sprite != null) line += " [" + image.sprite.name + "]";
		Console.WriteLine(line);
		foreach (Transform child in go.transform) Print(child.gameObject, depth + 1);
	}
}
