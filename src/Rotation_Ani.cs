using UnityEngine;

public class Rotation_Ani : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The x term is always zero. The object turns 8 degrees about Y per frame, so its speed
		// follows frame rate.
		transform.Rotate(new Vector3(Time.deltaTime * 0.0f , 8.0f, 0.0f));
	}
}
