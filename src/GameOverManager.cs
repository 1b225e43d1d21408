using UnityEngine;

public class GameOverManager : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ActiveTutorialTipShop()
    {
        // Forwards only while tutorialTipShop is 0; any other value leaves the tip untouched.
        if (GameManager.Instance.tutorialTipShop == 0)
        {
            GameManager.Instance.ActiveTutorialTipShop();
        }
    }
}
