using Microsoft.Xna.Framework;

namespace Chaos.Client.Tests;

[Collection("Graphics")]
public sealed class StartTests(GameFixture fixture)
{
    [Fact]
    public void TitleScreenDrawsTheSkinnedControls()
    {
        var game = fixture.Game;
        Assert.Equal(8, game.Controls.Count);

        game.RunOneFrame();
        var pixels = new Color[640 * 480];
        game.GraphicsDevice.GetBackBufferData(pixels);

        // Inside the Create button (250, 166, 390, 210): the skin's plate, not the black clear colour.
        var button = pixels.Skip(188 * 640).Take(640).Skip(252).Take(136).ToArray();
        Assert.All(button, pixel => Assert.NotEqual(Color.Black, pixel));
        Console.WriteLine(Environment.CurrentManagedThreadId);
    }
}
