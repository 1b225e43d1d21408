// The start: does the part of the host (Unity) that loads these scripts. It builds each scene in
// code, runs frames of 1/60 s and takes typed commands from stdin or from the file named as argument:
//   wait S | key NAME | tap PATH | press PATH | release PATH | send PATH METHOD [ARG] | show | quit
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
			Engine.Verbose = Environment.GetEnvironmentVariable("GAME_LOG") == "1";
			Commands.Start();
			string line;
			while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
				Commands.Execute(line, Console.Out);
			return 0;
		}
	}

	public static class Commands
	{
		/// <summary>Installs the scene builders and opens the first scene, as the player starts.</summary>
		public static void Start()
		{
			Scenes.Install();
			Engine.LoadScene("MenuScene");
			Engine.Frame();
		}

		public static void Execute(string line, TextWriter output)
		{
			string[] w = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) return;
			switch (w[0])
			{
				case "wait":
					Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
					break;
				case "key":
					Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
					Engine.Frame();
					break;
				case "tap":
				case "press":
				case "release":
					GameObject target = Find(string.Join(" ", w, 1, w.Length - 1));
					if (target == null) { output.WriteLine("no object " + w[1]); return; }
					Touch(target, w[0] != "release", w[0] != "press");
					break;
				case "send":
					GameObject receiver = Find(w[1]);
					if (receiver == null) { output.WriteLine("no object " + w[1]); return; }
					receiver.SendMessage(w[2], w.Length > 3 ? Arg(w[3]) : null, SendMessageOptions.DontRequireReceiver);
					Engine.Frame();
					break;
				case "show":
					Show(output);
					break;
				case "quit":
					Application.Quit();
					break;
				default:
					output.WriteLine("unknown command " + w[0]);
					break;
			}
		}

		/// <summary>A finger on target, as on a phone: it goes down in one frame (mouse button, NGUI press)
		/// and, for a tap, comes up in the next (NGUI release and click).</summary>
		public static void Touch(GameObject target, bool down, bool up)
		{
			if (down)
			{
				Input.PressMouse(0, Input.mousePosition);
				UICamera.Press(target);
				Engine.Frame();
			}
			if (up)
			{
				UICamera.Release(target);
				Engine.Frame();
			}
		}

		static object Arg(string a)
		{
			int i;
			if (int.TryParse(a, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
			bool b;
			if (bool.TryParse(a, out b)) return b;
			GameObject go = Find(a);
			return go != null ? (object)go : a;
		}

		/// <summary>An object by path "Root/Child/...": the first part names a scene object, active or not.
		/// Where several share a name, a step takes the active one, as the player sees it.</summary>
		public static GameObject Find(string path)
		{
			string[] parts = path.Split('/');
			GameObject found = null;
			foreach (GameObject go in Engine.LiveObjects())
				if (go.name == parts[0] && (found == null || !found.activeInHierarchy))
				{
					Transform t = go.transform;
					for (int i = 1; i < parts.Length && t != null; i++) t = Child(t, parts[i]);
					if (t != null && (found == null || t.gameObject.activeInHierarchy)) found = t.gameObject;
				}
			return found;
		}

		static Transform Child(Transform parent, string name)
		{
			Transform first = null;
			foreach (Transform c in parent)
				if (c != null && c.name == name)
				{
					if (c.gameObject.activeSelf) return c;
					if (first == null) first = c;
				}
			return first;
		}

		public static string PathOf(Transform t)
		{
			return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
		}

		/// <summary>The screen: the text of every active label, with its object path.</summary>
		public static void Show(TextWriter output)
		{
			foreach (GameObject go in Engine.LiveObjects())
			{
				UILabel label = go.GetComponent<UILabel>();
				if (label != null && go.activeInHierarchy && !string.IsNullOrEmpty(label.text))
					output.WriteLine(PathOf(go.transform) + ": " + label.text.Replace("\n", "\\n"));
			}
			if (!string.IsNullOrEmpty(UITooltip.shownText)) output.WriteLine("tooltip: " + UITooltip.shownText);
		}
	}
}
