using Xunit;

public class MenuTests
{
	[Fact]
	public void MenuComesUp()
	{
		using (Play p = new Play())
		{
			Assert.Empty(UnityEngine.Engine.Exceptions);
		}
	}
}
