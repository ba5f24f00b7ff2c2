using Microsoft.Xna.Framework.Graphics;

namespace Chaos.Client.Rendering;

/// <summary>
///     A texture at its logical size that holds its full-resolution copy, disposed with it.
/// </summary>
public class DetailedTexture2D(GraphicsDevice device, int width, int height) : Texture2D(device, width, height)
{
    public Texture2D? DetailTexture { get; set; }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
            DetailTexture?.Dispose();

        base.Dispose(disposing);
    }
}

/// <summary>
///     The kind of detailed texture that a caller keeps in a cache.
/// </summary>
public sealed class CachedTexture2D(GraphicsDevice device, int width, int height) : DetailedTexture2D(device, width, height);
