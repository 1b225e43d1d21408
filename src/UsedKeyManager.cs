using UnityEngine;

/// <summary>
/// Has no behaviour; only marks objects by type.
/// </summary>
public class UsedKeyManager : MonoBehaviour
{
    public UsedKeyManager() { }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
