// The Unity player's stand-in: the touch screen, keyboard and screen as typed commands.
using System;
using System.Text;
using UnityEngine;

namespace UnityPlayer
{
	public static class Commands
	{
		/// <summary>Runs one typed line; false for quit.</summary>
		public static bool Run(string line)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return true;
			switch (words[0])
			{
				case "quit":
					return false;
				case "show":
					if (words.Length > 1)
					{	// one object's part of the screen, with each object's local position
						GameObject shown = Find(words[1]);
						StringBuilder part = new StringBuilder();
						if (shown != null) Show(shown.transform, 0, part, true);
						Console.Write(part);
						return true;
					}
					Console.Write(Show());
					return true;
				case "send":
					if (words.Length < 3) break;
					Send(words[1], words[2]);
					return true;
				case "type":
					if (words.Length < 3) break;
					Type(words[1], words[2]);
					return true;
				case "touch":
					float x, y;
					if (words.Length < 3 || !float.TryParse(words[1], out x) || !float.TryParse(words[2], out y)) break;
					s_Touch = new Vector2(x, y);
					return true;
				case "drag":
					string[] by = words.Length < 3 ? new string[0] : words[2].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					if (by.Length < 2 || !float.TryParse(by[0], out x) || !float.TryParse(by[1], out y)) break;
					Drag(words[1], new Vector2(x, y));
					return true;
			}
			Console.WriteLine("? commands: send OBJECT METHOD [ARG] | type OBJECT TEXT | touch X Y | drag OBJECT DX DY | show [OBJECT] | quit");
			return true;
		}

		// What a tap on a button wired to the method sends.
		static void Send(string name, string rest)
		{
			string[] parts = rest.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			GameObject go = Find(name);
			if (go == null) return;
			object arg = null;
			if (parts.Length > 1)
			{
				int number;
				arg = int.TryParse(parts[1], out number) ? number : parts[1];
			}
			// (a tap after touch X Y is at that screen point: the finger is down while it is handled)
			Input.SetTouch(s_Touch);
			try
			{
				go.SendMessage(parts[0], arg);
			}
			finally
			{
				Input.SetTouch(null);
				s_Touch = null;
			}
		}

		static Vector2? s_Touch;

		// A finger put down on the object, moved by delta (UI units) and lifted, as the touch
		// screen sends them to what it touches (a list's row passes them to its scroll view).
		static void Drag(string name, Vector2 delta)
		{
			GameObject go = Find(name);
			if (go == null) return;
			go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		}

		// Keyboard text into the object's input, then the return key.
		static void Type(string name, string text)
		{
			GameObject go = Find(name);
			if (go == null) return;
			UIInput input = go.GetComponent<UIInput>();
			if (input == null)
			{
				Console.WriteLine("? no UIInput on " + name);
				return;
			}
			input.value = text;
			input.Submit();
		}

		static GameObject Find(string name)
		{
			GameObject go = GameObject.Find(name);
			if (go == null) Console.WriteLine("? no active object " + name);
			return go;
		}

		/// <summary>
		/// The screen as the renderer's plain stand-in: the active objects under each UI root (a root
		/// holding NGUI panels or widgets), indented, with each active label's text.
		/// </summary>
		public static string Show()
		{
			StringBuilder text = new StringBuilder();
			foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
				if (go.transform.parent == null && go.GetComponentInChildren<UIRect>() != null)
					Show(go.transform, 0, text);
			return text.ToString();
		}

		static void Show(Transform t, int depth, StringBuilder text, bool bPosition = false)
		{
			if (!t.gameObject.activeSelf) return;
			text.Append(' ', depth * 2).Append(t.name);
			if (bPosition) text.Append(" @ ").Append(t.localPosition.ToString());
			UILabel label = t.GetComponent<UILabel>();
			if (label != null && label.enabled) text.Append(": ").Append(label.text);
			text.AppendLine();
			foreach (Transform child in t)
				Show(child, depth + 1, text, bPosition);
		}
	}
}
