/*
 * Converts a solid red 6x3 Skia image to a texture with logical size 2x1, both uncached and
 * cached, then checks the returned type, the 2x1 size, the 6x3 detail texture kept alongside it
 * and that both logical pixels read back red.
 */
using Chaos.Client.Rendering;
using Microsoft.Xna.Framework;
using SkiaSharp;

namespace Chaos.Client.Tests;

[Collection("Graphics")]
public sealed class TextureConverterTests(GameFixture fixture)
{
    [Theory]
    [InlineData(false, typeof(DetailedTexture2D))]
    [InlineData(true, typeof(CachedTexture2D))]
    public void DetailedTextureHasTheLogicalSizeAndKeepsTheFullOne(bool cached, Type kind)
    {
        // Asserting the device first makes the test fail plainly if the shared game has no device
        // to upload textures to.
        Assert.NotNull(fixture.Game.GraphicsDevice);
        using var bitmap = new SKBitmap(6, 3);
        bitmap.Erase(SKColors.Red);
        using var image = SKImage.FromBitmap(bitmap);

        using var texture = TextureConverter.ToDetailedTexture(image, 2, 1, cached);

        Assert.IsType(kind, texture);
        Assert.Equal((2, 1), (texture.Width, texture.Height));
        // The cast must succeed for both rows, so the cached result also has to be a
        // DetailedTexture2D.
        var detail = ((DetailedTexture2D)texture).DetailTexture!;
        Assert.Equal((6, 3), (detail.Width, detail.Height));
        var pixels = new Color[2];
        texture.GetData(pixels);
        Assert.All(pixels, pixel => Assert.Equal(Color.Red, pixel));
    }
}
