using System.Collections.Generic;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LayoutTests {
    /// <summary>
    /// Elements with no content case, such as Path, are left out of the children and of name
    /// lookup. RowDefinitions do not count as a child either.
    /// </summary>
    const string Xaml = @"<Window xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation"" xmlns:x=""http://schemas.microsoft.com/winfx/2006/xaml"">
  <Grid x:Name=""root"" Margin=""1,2,3,4"">
    <Grid.RowDefinitions><RowDefinition /></Grid.RowDefinitions>
    <TextBlock x:Name=""label"" Text=""Hello"" FontWeight=""Bold"" Foreground=""#FF102030"" />
    <StackPanel x:Name=""stack""><Image x:Name=""icon"" Width=""16"" /></StackPanel>
    <Path x:Name=""dropped"" />
  </Grid>
</Window>";

    [Fact]
    public void LoadGivesNamedElementsAsTheirCases() {
        var layout = CrossPlatformUI.readLayout(new StringReader(Xaml));
        Assert.True(layout.root.IsWindow);
        var label = (CrossPlatformUI.Content.TextBlock)layout.getContent.Invoke("label");
        Assert.Equal("Hello", label.Item2.text.Value);
        Assert.Equal(CrossPlatformUI.FontWeight.Bold, label.Item2.fontWeight.Value);
        // "#FF102030" is read as alpha, then red, green and blue: 255, 0x10, 0x20, 0x30.
        Assert.Equal(new CrossPlatformUI.Color(255, 0x10, 0x20, 0x30), label.Item2.color.Value);
        Assert.True(layout.getContent.Invoke("icon").IsImage);
        Assert.Equal(16.0, layout.getContainer.Invoke("icon").width.Value.Value);
        // Margin "1,2,3,4" keeps the written order in the tuple.
        Assert.Equal(System.Tuple.Create(1.0, 2.0, 3.0, 4.0), layout.getContainer.Invoke("root").margin.Value);
        // root has two children: the TextBlock and the StackPanel. The Path is not counted.
        Assert.Equal(2, layout.getChildren.Invoke("root").Value.Length);
        Assert.Single(layout.getChildren.Invoke("stack").Value);
        // The Path was dropped, so looking up its name throws instead of returning anything.
        Assert.Throws<KeyNotFoundException>(() => layout.getContent.Invoke("dropped"));
    }

}
