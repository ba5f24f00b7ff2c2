using SkiaSharp;

namespace Chaos.Client.Rendering;

static class StationScrollSkin
{
    /// <summary>
    /// The background is opaque Deck with a centred 6-wide groove, 0.6-wide edge lines and a
    /// translucent cyan centre line.
    /// </summary>
    public static SKImage RenderTrack(int width, int height)
    {
        using var surface = SKSurface.Create(new SKImageInfo(width * StationChrome.Density, height * StationChrome.Density));
        var canvas = surface.Canvas;
        canvas.Scale(StationChrome.Density);
        canvas.Clear(StationChrome.Deck);
        using var paint = new SKPaint { IsAntialias = true, Color = new SKColor(2, 8, 15) };
        canvas.DrawRect(width / 2f - 3, 0, 6, height, paint);
        paint.Color = new SKColor(65, 91, 110);
        canvas.DrawRect(width / 2f - 3, 0, .6f, height, paint);
        canvas.DrawRect(width / 2f + 2.4f, 0, .6f, height, paint);
        paint.Color = new SKColor(32, 217, 255, 90);
        canvas.DrawRect(width / 2f - .25f, 0, .5f, height, paint);
        return surface.Snapshot();
    }
}
