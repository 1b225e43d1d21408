/*
 * Scrolls two background segments horizontally as an endless loop. The segment further left leads:
 * it moves by scrollSpeed each second, and the other is placed one width to its right. A segment
 * that passes more than one width left of zero is moved behind the other. Map1's localScale.x is
 * the width for both segments. With a GameManager present, scrolling runs only while IsScroll() is
 * true and the state isn't PAUSE.
 */
using UnityEngine;

public class MapManager : MonoBehaviour
{
    public GameObject Map1;
    public GameObject Map2;
    private Transform map1Transform;
    private Transform map2Transform;

    /// <summary>
    /// Units per second along the local right axis; Translate moves left only if this value is
    /// negative.
    /// </summary>
    public float scrollSpeed = 0.1f;

    /// <summary>
    /// The transforms are cached in Awake, so Map1 and Map2 must be assigned before the scene
    /// starts.
    /// </summary>
    void Awake()
    {
        map1Transform = Map1.transform;
        map2Transform = Map2.transform;
    }

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        // With no GameManager instance, the background scrolls without any checks.
        if(GameManager.Instance == null)
            ScrollProcess();
        else
        {
            if (GameManager.Instance.IsScroll())
            {
                if(GameManager.Instance.GetState() == GameManager.GameState.PAUSE)
                    return;
                ScrollProcess();
            }
        }
    }

    void ScrollProcess()
    {
        float time = Time.deltaTime;
        // The segment with the smaller x leads. The trailing one is placed from its new x, which
        // keeps the two exactly one width apart.
        if (map1Transform.localPosition.x < map2Transform.localPosition.x)
        {
            map1Transform.Translate(Vector3.right * scrollSpeed * time);
            Vector3 localPosition = map1Transform.localPosition;
            localPosition.x = map1Transform.localPosition.x + map1Transform.localScale.x;
            map2Transform.localPosition = localPosition;
        }
        else
        {
            map2Transform.Translate(Vector3.right * scrollSpeed * time);
            Vector3 localPosition = map2Transform.localPosition;
            localPosition.x = map2Transform.localPosition.x + map1Transform.localScale.x;
            map1Transform.localPosition = localPosition;
        }

        // With a width of 10, map1 at -10.5 and map2 at -0.5, map1 is moved to -0.5 + 10 = 9.5,
        // behind map2.
        if (map1Transform.localPosition.x < -map1Transform.localScale.x)
        {
            Vector3 localPosition = map1Transform.localPosition;
            localPosition.x = map2Transform.localPosition.x + map1Transform.localScale.x;
            map1Transform.localPosition = localPosition;
        }

        if (map2Transform.localPosition.x < -map1Transform.localScale.x)
        {
            Vector3 localPosition = map2Transform.localPosition;
            localPosition.x = map1Transform.localPosition.x + map1Transform.localScale.x;
            map2Transform.localPosition = localPosition;
        }
    }

    public float GetSpeed()
    {
        return scrollSpeed;
    }

    public void SetSpeed(float speed)
    {
        scrollSpeed = speed;
    }
}
