/*
 * Loads two typefaces embedded in this assembly when the class is first touched; a missing or
 * unreadable resource throws, which surfaces as a type initialization error.
 */
using SkiaSharp;

namespace Chaos.Client.Rendering;

public static class StationFonts
{
    static SKTypeface Load(string name)
    {
        using var s = typeof(StationFonts).Assembly.GetManifestResourceStream($"QuaviVex.Fonts.{name}")
            ?? throw new System.InvalidOperationException($"Bundled font missing: {name}");
        return SKTypeface.FromStream(s) ?? throw new System.InvalidOperationException($"Invalid bundled font: {name}");
    }

    public static SKTypeface Display { get; } = Load("Oxanium.ttf");
    public static SKTypeface Body { get; } = Load("ShareTechMono.ttf");
}
