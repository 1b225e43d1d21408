/*
 * Scrolls two ground segments left while the game reports scrolling. A segment that passes below x
 * -1295 is placed 1295 units past the other, so the two alternate endlessly.
 */
using UnityEngine;

public class LandManager : MonoBehaviour 
{
	public GameObject Land1;
	public GameObject Land2;
	public float scrollSpeed = 1.0F;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(GameManager.Instance.IsScroll())
		{
			float deltaTime=Time.deltaTime;
			
			Land1.transform.Translate(Vector3.left * scrollSpeed * deltaTime);
			Land2.transform.Translate(Vector3.left * scrollSpeed * deltaTime);
			
			// For example, with Land2 at 0 and Land1 at -1296, Land1 jumps to 1295. Land2 is
			// checked after Land1 moves, so it uses Land1's updated position.
			if(Land1.transform.localPosition.x < -1295)
			{
				Vector3 tempPos = Land1.transform.localPosition;
				tempPos.x = Land2.transform.localPosition.x + 1295;
				Land1.transform.localPosition = tempPos;
			}
			
			if(Land2.transform.localPosition.x < -1295)
			{
				Vector3 tempPos = Land2.transform.localPosition;
				tempPos.x = Land1.transform.localPosition.x + 1295;
				Land2.transform.localPosition = tempPos;
			}
		}
	}

	public float GetSpeed()
	{
		return scrollSpeed;
	}

	public void SetSpeed(float speed)
	{
		scrollSpeed=speed;
	}
}
