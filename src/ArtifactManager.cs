/// <summary>
/// Plays the "artifact" clip at half speed from Start; StopArtifact hands off to
/// GameManager.DisableArtifact.
/// </summary>
public class ArtifactManager : UnityEngine.MonoBehaviour
{
	public ArtifactManager() //constructor
	{
	}


	private void Start()
	{
		GetComponent<UnityEngine.Animation>()["artifact"].speed =  0.5f;
	}


	private void Update()
	{
	}


	public void StopArtifact()
	{
		GameManager.Instance.DisableArtifact();
	}
}
