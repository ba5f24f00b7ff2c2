/*
 * Converts SkiaSharp images into MonoGame textures by reading premultiplied RGBA pixels into a
 * pooled byte buffer and uploading that buffer. Both ToTexture2D and ToDetailedTexture go through
 * ConvertImage. The static Device must be assigned before any conversion, because every factory
 * receives it.
 */
using System.Buffers;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework.Graphics;
using SkiaSharp;

namespace Chaos.Client.Rendering;

public static class TextureConverter
{
    public static GraphicsDevice Device { get; set; } = null!;

    // Creates a GPU texture, uploads one staged buffer, then returns the pooled buffer.
    internal static T ConvertImage<T>(SKImage image, Func<GraphicsDevice, int, int, T> factory)
        where T: Texture2D
    {
        var width = image.Width;
        var height = image.Height;
        var info = new SKImageInfo(width, height, SKColorType.Rgba8888, SKAlphaType.Premul);

        // Rgba8888 uses four bytes per pixel, so a 64x64 image needs 16384 bytes; the pool may
        // return a larger array, so only byteCount bytes are uploaded.
        var byteCount = info.BytesSize;

        var pixels = ArrayPool<byte>.Shared.Rent(byteCount);

        try
        {
            // ReadPixels writes through a raw pointer, so the array is pinned to stop the GC from
            // moving it during the copy.
            var pinned = GCHandle.Alloc(pixels, GCHandleType.Pinned);

            try { image.ReadPixels(info, pinned.AddrOfPinnedObject(), info.RowBytes); }
            finally { pinned.Free(); }

            var texture = factory(Device, width, height);

            texture.SetData(pixels, 0, byteCount);

            return texture;
        }
        finally
        {
            ArrayPool<byte>.Shared.Return(pixels);
        }
    }

    public static Texture2D ToDetailedTexture(SKImage image, int logicalWidth, int logicalHeight, bool cached = false)
    {
        // The returned texture has the logical size: a 128x128 source with logical 64x64 gives a
        // 64x64 base texture whose DetailTexture is 128x128.
        using var scaledBitmap = new SKBitmap(logicalWidth, logicalHeight, SKColorType.Rgba8888, SKAlphaType.Premul);

        using (var canvas = new SKCanvas(scaledBitmap))
            canvas.DrawImage(image, new SKRect(0, 0, logicalWidth, logicalHeight), new SKSamplingOptions(SKFilterMode.Linear));

        using var scaledImage = SKImage.FromBitmap(scaledBitmap);
        var detail = ToTexture2D(image);

        try
        {
            if (cached)
            {
                var cachedTexture = ConvertImage(scaledImage, (d, w, h) => new CachedTexture2D(d, w, h));
                cachedTexture.DetailTexture = detail;

                return cachedTexture;
            }

            var detailedTexture = ConvertImage(scaledImage, (d, w, h) => new DetailedTexture2D(d, w, h));
            detailedTexture.DetailTexture = detail;

            return detailedTexture;
        }
        catch
        {
            detail.Dispose();

            throw;
        }
    }

    public static Texture2D ToTexture2D(SKImage image)
        => ConvertImage(image, (d, w, h) => new Texture2D(d, w, h, false, SurfaceFormat.Color));
}
