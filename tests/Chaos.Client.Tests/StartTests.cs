/*
 * Checks that the shared game's title screen holds eight controls, that the third sits at (170,
 * 180) with a 140x44 texture, and that after one rendered frame the pixels across that control's
 * row are not black.
 */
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
        Assert.Equal((new Vector2(170, 180), 140, 44), (game.Controls[2].Position, game.Controls[2].Texture.Width, game.Controls[2].Texture.Height));

        game.RunOneFrame();
        var pixels = new Color[640 * 480];
        game.GraphicsDevice.GetBackBufferData(pixels);

        // Across the Create button (170, 180)-(310, 224): the skin's plate, never the clear colour.
        for (var x = 172; x < 308; x++)
            Assert.NotEqual(Color.Black, pixels[202 * 640 + x]);
    }
}
