using SkiaSharp;

namespace Chaos.Client.Rendering;

/// <summary>
///     The deep-space fill under the start and creation screens: deck blue fading to black.
/// </summary>
public static class OrbitalBackdrop
{
    public static void Draw(SKCanvas canvas, SKRect rect)
    {
        using var shader = SKShader.CreateLinearGradient(new SKPoint(rect.Left, rect.Top), new SKPoint(rect.Left, rect.Bottom),
            new[] { StationChrome.Deck, SKColors.Black }, null, SKShaderTileMode.Clamp);
        using var paint = new SKPaint { Shader = shader };
        canvas.DrawRect(rect, paint);
    }
}
