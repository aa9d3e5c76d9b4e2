using Xunit;

public class GalneLorTests
{
	[Fact]
	public void Placeholder()
	{
	}
}
