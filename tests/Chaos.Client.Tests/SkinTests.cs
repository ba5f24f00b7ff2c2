using Chaos.Client.Data;
using Chaos.Client.Data.Models;
using Chaos.Client.Rendering;
using SkiaSharp;

namespace Chaos.Client.Tests;

public sealed class SkinTests
{
    private static ControlPrefab Prefab(string name, ControlType type, int width, int height)
        => new(new Control(name, type, new SKRect(0, 0, width, height)), [Image(width, height, SKColors.Transparent)]);

    private static SKImage Image(int width, int height, SKColor color)
    {
        using var bitmap = new SKBitmap(width, height);
        bitmap.Erase(color);

        return SKImage.FromBitmap(bitmap);
    }

    private static SKColor Pixel(SKImage image, int x, int y)
    {
        using var bitmap = SKBitmap.FromImage(image);

        return bitmap.GetPixel(x, y);
    }

    [Fact]
    public void StartButtonIsDrawnAtItsFixedSize()
    {
        using var image = QuaviVexSkin.Render("_nstart", Prefab("Create", ControlType.Button, 90, 30), 0)!;

        Assert.Equal((420, 132), (image.Width, image.Height));
    }

    [Fact]
    public void OrbFillsInItsOwnColour()
    {
        using var health = QuaviVexSkin.Render("_nbk_s", Prefab("ORB_HP", ControlType.Image, 40, 40), 0)!;
        using var charge = QuaviVexSkin.Render("_nbk_s", Prefab("ORB_MP", ControlType.Image, 40, 40), 0)!;

        // Logical (20, 4) lies in the fill, above the first stripe.
        Assert.Equal(new SKColor(226, 92, 89), Pixel(health, 60, 13));
        Assert.Equal(new SKColor(32, 217, 255), Pixel(charge, 60, 13));
    }

    [Fact]
    public void CreationHairColorIsLeftOut()
        => Assert.Null(QuaviVexSkin.Render("_ncreate", Prefab("HairColor", ControlType.Image, 40, 20), 0));

    [Fact]
    public void ListedPopupButtonIsAStationButton()
    {
        using var image = QuaviVexSkin.Render("_nsett", Prefab("OK", ControlType.Button, 60, 20), 0)!;
        using var expected = StationChrome.RenderButton(60, 20, "OK", 0);
        using var actual = SKBitmap.FromImage(image);
        using var wanted = SKBitmap.FromImage(expected);

        Assert.Equal(wanted.Pixels, actual.Pixels);
    }

    [Fact]
    public void NormalPopupFrameFramesOnlyItsLargeChildren()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        var previous = DataContext.UserControls.Folder;
        const string frame = """{ "name": "Noname", "type": "Normal", "rect": [0, 0, 200, 150], "states": 1 }""";
        File.WriteAllText(Path.Combine(folder, "_nlarge.json"), $$"""[{{frame}}, { "name": "List", "type": "Image", "rect": [40, 50, 160, 100], "states": 1 }]""");
        File.WriteAllText(Path.Combine(folder, "_nsmall.json"), $$"""[{{frame}}, { "name": "List", "type": "Image", "rect": [40, 50, 100, 60], "states": 1 }]""");
        DataContext.UserControls.Folder = folder;

        try
        {
            using var large = QuaviVexSkin.Render("_nlarge", DataContext.UserControls.Get("_nlarge")[0], 0)!;
            using var small = QuaviVexSkin.Render("_nsmall", DataContext.UserControls.Get("_nsmall")[0], 0)!;

            // (70, 49) lies on the plate outset 2 around a 120x50 child; a 60x10 child gets none.
            Assert.NotEqual(Pixel(small, 70 * 3, 49 * 3), Pixel(large, 70 * 3, 49 * 3));
        }
        finally
        {
            DataContext.UserControls.Folder = previous;
        }
    }

    [Fact]
    public void ReskinCoolsWarmPixelsAndKeepsBlueTeal()
    {
        using var warm = StationChrome.Reskin(Image(1, 1, new SKColor(200, 100, 50)), false);
        using var teal = StationChrome.Reskin(Image(1, 1, new SKColor(20, 120, 200)), false);

        // Luminance 122 becomes (47, 92, 124).
        Assert.Equal(new SKColor(47, 92, 124), Pixel(warm, 1, 1));
        Assert.Equal(new SKColor(20, 120, 200), Pixel(teal, 1, 1));
    }

    [Fact]
    public void ScrollTrackIsThreeTimesItsSize()
    {
        using var track = StationScrollSkin.RenderTrack(10, 20);

        Assert.Equal((30, 60), (track.Width, track.Height));
    }
}
