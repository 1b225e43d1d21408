// Stand-in for NGUI's UICamera: the UI event camera. mainCamera is the Camera on the first live UICamera that woke.
// There is no raycasting: the host delivers a finger's press and release on an object.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	static readonly List<UICamera> list = new List<UICamera>();

	public static Camera mainCamera
	{
		get
		{
			list.RemoveAll(c => !c || !c.gameObject);
			return list.Count > 0 ? list[0].GetComponent<Camera>() : null;
		}
	}

	void Awake()
	{
		list.Add(this);
	}

	static GameObject pressed;

	// The finger goes down on go: NGUI's press, sent to the object under the finger.
	// An inactive object, or a disabled UIButton (NGUI turns its collider off), is not hit.
	public static void Press(GameObject go)
	{
		UIButton button = go.GetComponent<UIButton>();
		if (!go.activeInHierarchy || (button != null && !button.isEnabled))
		{
			return;
		}
		pressed = go;
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
	}

	// The finger comes up: the pressed object gets the release, then the click.
	public static void Release(GameObject go)
	{
		if (pressed != go) return;
		pressed = null;
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
	}
}
