using UnityEngine;

public class HeartManager : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    
    public void DisableHeart()
    {
        // Looks up the object named Princess on every call; if it is absent, this throws.
        GameObject.Find("Princess").GetComponent<PrincessManager>().DisableHeart();
    }
}
