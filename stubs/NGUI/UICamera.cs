// Stand-in for NGUI's UICamera: the UI event camera. mainCamera is the Camera on the first live UICamera that woke.
// There is no raycasting: the host delivers a tap on an object with UICamera.Tap.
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

	// A press and release on go, then a click, as NGUI sends them to the object under the finger.
	// An inactive object, or a disabled UIButton (NGUI turns its collider off), is not hit.
	public static void Tap(GameObject go)
	{
		UIButton button = go.GetComponent<UIButton>();
		if (!go.activeInHierarchy || (button != null && !button.isEnabled))
		{
			return;
		}
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
	}
}
