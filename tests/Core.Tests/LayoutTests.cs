using Xunit;

public class LayoutTests {
    [Fact]
    public void Placeholder() { Assert.True(true); }
}
