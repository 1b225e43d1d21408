/*
 * Scrolls a material's texture offset at uvAnimationRate per second and adds up a scrolled
 * distance in world units. With no GameManager it always runs; otherwise it runs only while
 * GameManager.IsScroll is true.
 */
using UnityEngine;

public class UVScroll : MonoBehaviour
{

	// Scrolling speed.
	public Vector2 uvAnimationRate = new Vector2( 1f, 0f );
	
	// Texture sampler in shader.
	public string textureName = "_MainTex";

	// Material to manipulate.
	public int materialIndex = 0;

	// Private variables.
	private Vector2 uvOffset = Vector2.zero;

    Vector2 speed;

    float distance;
    float moveUnitDistance;


    void LateUpdate() 
    {
        if (GameManager.Instance == null)
        {
            speed = uvAnimationRate * Time.deltaTime;
            uvOffset += speed;


            // The x offset snaps back to 0 after passing 1 instead of keeping the remainder, and
            // only a growing offset reaches this.
            if (uvOffset.x > 1f)
            {
                uvOffset.x = 0f;
            }
            if (GetComponent<Renderer>().enabled)
            {
                GetComponent<Renderer>().materials[materialIndex].SetTextureOffset(textureName, uvOffset);
            }
            // moveUnitDistance is per second, so the distance does not depend on frame rate.
            distance += moveUnitDistance * Time.deltaTime;
        }
        else if (GameManager.Instance != null && GameManager.Instance.IsScroll())
        {
            speed = uvAnimationRate * Time.deltaTime;
            uvOffset += speed;


            if (uvOffset.x > 1f)
            {
                uvOffset.x = 0f;
            }
            if (GetComponent<Renderer>().enabled)
            {
                GetComponent<Renderer>().materials[materialIndex].SetTextureOffset(textureName, uvOffset);
            }
            distance += moveUnitDistance * Time.deltaTime;
        }
	}


    void Start()
    {
        // Read once, so a later SetSpeed changes the scroll rate and GetUnitDistance but not how
        // fast distance grows. A renderer 20 units wide with rate 0.5 gives 10 units per second,
        // so after 3 seconds GetDistance returns 30.
        moveUnitDistance = Mathf.Abs(GetSpeed());
    }

    void Update()
    {
    }

    public float GetSpeed()
    {
        return GetComponent<Renderer>().bounds.size.x * uvAnimationRate.x;
    }

    public float GetSpeedRate()
    {
        return uvAnimationRate.x;
    }

    /// <summary>
    /// The cast truncates toward zero.
    /// </summary>
    public int GetDistance()
    {
        return (int)distance;
    }

    public float GetUnitDistance()
    {
        return Mathf.Abs(GetSpeed());
    }

    public void SetSpeed(float x)
    {
        uvAnimationRate.x = x;
    }
}
