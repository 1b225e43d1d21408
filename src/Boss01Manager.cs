/// <summary>
/// MonsterManager subclass adding a constructor and empty Start and Update methods.
/// </summary>
public class Boss01Manager : MonsterManager
{
	public Boss01Manager() //constructor
	{
	}


	private void Start()
	{
	}


	private void Update()
	{
	}
}
