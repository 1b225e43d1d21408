// Stand-in for NGUI's UIButtonMessage: the scene's button binding. When the object it sits on is
// clicked, it sends functionName to target (or to its own object), with the clicked object as argument.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		(target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
