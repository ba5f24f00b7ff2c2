using Microsoft.Xna.Framework;

namespace Chaos.Client.Tests;

[Collection("Graphics")]
public sealed class StartTests(GameFixture fixture)
{
    [Fact]
    public void TitleScreenDrawsEachControlOfTheSet()
    {
        var game = fixture.Game;
        Assert.Equal(8, game.Controls.Count);
        Assert.Equal((new Vector2(250, 166), 140, 44), (game.Controls[2].Position, game.Controls[2].Texture.Width, game.Controls[2].Texture.Height));

        game.RunOneFrame();
        var pixels = new Color[640 * 480];
        game.GraphicsDevice.GetBackBufferData(pixels);

        // Across the Create button (250, 166)-(390, 210): the skin's plate, never the clear colour.
        for (var x = 252; x < 388; x++)
            Assert.NotEqual(Color.Black, pixels[188 * 640 + x]);
    }
}
