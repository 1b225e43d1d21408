// What Unity's scene files hold, written as code: small helpers to make named objects, components,
// labels, button bindings, animations, colliders and rigidbodies; and the scene dispatcher.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Host
{
	public static class B
	{
		/// <summary>Gets or makes the object at path "A/B/C" under parent (or at the root).</summary>
		public static GameObject Go(GameObject parent, string path, bool active = true)
		{
			GameObject cur = parent;
			string[] parts = path.Split('/');
			for (int i = 0; i < parts.Length; i++)
			{
				Transform found = cur == null ? null : cur.transform.Find(parts[i]);
				if (found == null)
				{
					GameObject n = new GameObject(parts[i]);
					if (cur != null) n.transform.SetParent(cur.transform, false);
					cur = n;
				}
				else cur = found.gameObject;
			}
			if (!active) cur.SetActive(false);
			return cur;
		}

		/// <summary>The component T on the object at path, added if missing.</summary>
		public static T C<T>(GameObject parent, string path = null) where T : Component
		{
			GameObject go = path == null ? parent : Go(parent, path);
			T c = go.GetComponent<T>();
			return c != null ? c : go.AddComponent<T>();
		}

		public static UILabel Label(GameObject parent, string path, string text = "")
		{
			UILabel l = C<UILabel>(parent, path);
			if (text != "") l.text = text;
			return l;
		}

		/// <summary>An NGUI button: a click on it sends method to target.</summary>
		public static GameObject Button(GameObject parent, string path, GameObject target, string method, string text = null)
		{
			GameObject go = Go(parent, path);
			C<BoxCollider>(go);
			UIButtonMessage m = C<UIButtonMessage>(go);
			m.target = target;
			m.functionName = method;
			if (text != null) Label(go, "Label", text);
			return go;
		}

		/// <summary>A legacy Animation with clips of the given names (1 s each); the first is the default clip.</summary>
		public static Animation Anim(GameObject go, bool playAutomatically, params string[] clips)
		{
			Animation a = C<Animation>(go);
			a.playAutomatically = playAutomatically;
			foreach (string n in clips)
			{
				AnimationClip clip = new AnimationClip { name = n, length = 1f };
				a.AddClip(clip, n);
			}
			return a;
		}

		public static BoxCollider Box(GameObject go, float w, float h, bool trigger = true)
		{
			BoxCollider b = C<BoxCollider>(go);
			b.size = new Vector3(w, h, 1);
			b.isTrigger = trigger;
			return b;
		}

		public static Rigidbody Body(GameObject go, bool gravity = true, bool kinematic = false)
		{
			Rigidbody r = C<Rigidbody>(go);
			r.useGravity = gravity;
			r.isKinematic = kinematic;
			return r;
		}

		/// <summary>A screen-wide background quad, turned so that its +x (where MapManager moves it) points left.</summary>
		public static GameObject Map(GameObject parent, string name, float x)
		{
			GameObject go = Go(parent, name);
			C<MeshRenderer>(go);
			go.transform.localPosition = new Vector3(x, 0, 100);
			go.transform.localEulerAngles = new Vector3(0, 180, 0);
			go.transform.localScale = new Vector3(Screen.width, Screen.height, 1);
			return go;
		}

		/// <summary>The background's moving decoration: a scrolling cloud band (UVScroll) and a waterfall on
		/// the first map quad whose particles stop while it is off screen (ParticleManager).</summary>
		public static void Scenery(GameObject parent, GameObject map1)
		{
			GameObject clouds = Go(parent, "Clouds");
			C<MeshRenderer>(clouds);
			C<UVScroll>(clouds).uvAnimationRate = new Vector2(0.02f, 0);
			clouds.transform.localPosition = new Vector3(0, 250, 90);
			clouds.transform.localScale = new Vector3(Screen.width, 200, 1);
			GameObject fall = Go(map1, "Waterfall");
			C<ParticleManager>(fall);
			C<ParticleSystem>(fall, "XP_8BTWaterfallA_1A_0000");
		}

		/// <summary>The data tables of Assets/Data, as the TextAssets the scripts are handed.</summary>
		public static TextAsset Table(string name)
		{
			string path = Path.Combine(Path.GetDirectoryName(Engine.ResourcesRoot), "Data", name + ".csv");
			return new TextAsset(File.ReadAllText(path)) { name = name };
		}
	}

	public static class Scenes
	{
		static bool installed;

		/// <summary>Script execution order (Unity's project setting) and the scene builders.</summary>
		public static void Install()
		{
			Engine.ExecutionOrder[typeof(UICamera)] = -100;
			Engine.ExecutionOrder[typeof(GameManager)] = -50;
			Engine.ExecutionOrder[typeof(CharacterManager)] = -40;
			Engine.ExecutionOrder[typeof(ShopManager)] = -30;
			Engine.ExecutionOrder[typeof(ItemTabManager)] = -20;
			Engine.SceneLoader = Build;
			if (installed) return;
			installed = true;
			Prefabs.Register();
		}

		static void Build(string name)
		{
			if (name == "MenuScene") MenuScene.Build();
			else if (name == "MainScene") MainScene.Build();
			else throw new ArgumentException("no scene " + name);
		}

		/// <summary>The NGUI root: UIRoot scale 2/720 under which positions are screen pixels, and its
		/// camera, named "Camera", with the UICamera and the AudioSource that plays the music.</summary>
		public static GameObject UIRoot()
		{
			GameObject root = B.Go(null, "UIRoot");
			root.transform.localScale = Vector3.one * (2f / Screen.height);
			GameObject cam = B.Go(root, "Camera");
			B.C<Camera>(cam);
			B.C<UICamera>(cam);
			B.C<AudioSource>(cam);
			cam.transform.localPosition = new Vector3(0, 0, -1000);
			return root;
		}
	}
}
