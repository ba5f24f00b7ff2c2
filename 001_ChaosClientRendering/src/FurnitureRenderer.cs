using Chaos.Client.Data;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuaviVex.Interactions;

namespace Chaos.Client.Rendering;

/// <summary>
///     Draws furniture under the <see cref="SeatingProfile" /> a pack declares for it.
///     Such an object is one sprite whose further end (rear) and those in front
///     (front) draw at different tile depths, so an actor between the seats can
///     cross it. Each is a <see cref="SeatingProfile" />'s own design; nothing
///     here knows an object's name.
/// </summary>
public sealed class FurnitureRenderer : IDisposable
{
    private readonly Dictionary<(string, bool), Texture2D> textures = new();
    private readonly Dictionary<(Texture2D, string, string, int, int), Texture2D> clipped = new();
    private List<Texture2D> retired = new();

    /// <summary>
    /// This is false when no seating assets are installed.
    /// </summary>
    public bool HasProfile(WorldObjectDefinition definition)
        => SeatingAssets.Installed?.Profiles.ContainsKey(definition.Profile) == true;

    /// <summary>
    ///     The two halves' depths, so an actor too far in either gets none and draws
    ///     fully behind or in front.
    /// </summary>
    public static int RearDepth(WorldObjectDefinition definition)
        => definition.Seats.Select(s => s.X + s.Y).Append(definition.X + definition.Y).Min();

    /// <summary>
    /// Append keeps the sequence non-empty, so Max cannot throw when there are no seats or render
    /// tiles.
    /// </summary>
    public static int FrontDepth(WorldObjectDefinition definition)
        => definition.RenderTiles.Select(p => p.X + p.Y)
                     .Concat(definition.Seats.Select(s => s.X + s.Y))
                     .Append(definition.X + definition.Y)
                     .Max();

    public static Vector2 Origin(WorldObjectDefinition definition, SeatingProfile profile, Vector2 tileCenter)
        => tileCenter + new Vector2(profile.OriginX, profile.OriginY);

    /// <param name="tileCenter"> The rendered footprint's centre, in world space. </param>
    public void Draw(
        SpriteBatch batch,
        Camera camera,
        WorldObjectDefinition definition,
        Vector2 tileCenter,
        bool front
    )
    {
        SeatingAssets? assets = SeatingAssets.Installed;

        // If there is no installed asset or profile, nothing is drawn.
        if (assets is null || !assets.Profiles.TryGetValue(definition.Profile, out SeatingProfile? profile))
            return;

        (string, bool) key = (definition.Profile, front);

        // Each profile half is converted once and reused. The SKImage is disposed after
        // conversion.
        if (!textures.TryGetValue(key, out Texture2D? texture))
        {
            using SkiaSharp.SKImage image = SkiaSharp.SKImage.FromBitmap(front ? profile.Front : profile.Rear);
            textures[key] = texture = TextureConverter.ToTexture2D(image);
        }

        batch.Draw(
            texture,
            camera.WorldToScreen(Origin(definition, profile, tileCenter)),
            Color.White
        );
    }

    /// <summary>
    ///     <paramref name="source" /> with every pixel outside <paramref name="definition" />'s
    ///     silhouette, or inside the occupant mask of <paramref name="seat" />'s slot, turned
    ///     transparent, so the rear of the sofa draws over a sitter instead of a silhouette of one.
    ///     <paramref name="actorCenter" /> is the centre of the actor's full frame (110x140 in the
    ///     base game) and <paramref name="furnitureCenter" /> the furniture's rendered footprint centre.
    ///     The occupant mask is per seat, so a neighbouring seat is cut at its own side.
    /// </summary>
    public Texture2D Clip(
        Texture2D source,
        WorldObjectDefinition definition,
        ActorInteractionState seat,
        Vector2 furnitureCenter,
        Vector2 actorCenter
    )
    {
        SeatingAssets? assets = SeatingAssets.Installed;

        // Without a profile, the actor draws unclipped.
        if (assets is null || !assets.Profiles.TryGetValue(definition.Profile, out SeatingProfile? profile))
            return source;

        Vector2 furnitureTopLeft = Origin(definition, profile, furnitureCenter);
        // 55 and 70 are half the 110x140 actor frame, so this is the offset of the frame's
        // top-left inside the furniture image. With an actor centre of (200,300) and a furniture
        // top-left of (120,200), it is (25,30). Rounding keeps the cache key in whole pixels.
        var frameOffset = new Point((int)MathF.Round(actorCenter.X - 55f - furnitureTopLeft.X), (int)MathF.Round(actorCenter.Y - 70f - furnitureTopLeft.Y));

        (Texture2D, string, string, int, int) cacheKey = (source, definition.Profile, seat.SlotId, frameOffset.X, frameOffset.Y);

        // A hit needs the same source texture, profile, slot and whole-pixel offset.
        if (clipped.TryGetValue(cacheKey, out Texture2D? clip))
            return clip;

        // When the cache reaches 128 entries, every clip is dropped at once. A sprite batch may
        // still hold them, so they are disposed only at the next such drop.
        if (clipped.Count >= 128)
        {
            foreach (Texture2D texture in retired)
                texture.Dispose();
            retired = clipped.Values.ToList();
            clipped.Clear();
        }

        var pixels = new Color[source.Width * source.Height];
        source.GetData(pixels);

        profile.OccupantMasks.TryGetValue(seat.SlotId, out SkiaSharp.SKBitmap? mask);

        for (var y = 0; y < source.Height; y++)
            for (var x = 0; x < source.Width; x++)
            {
                int fx = x + frameOffset.X, fy = y + frameOffset.Y;
                // A pixel survives only inside the furniture mask's bounds, where that mask's red
                // is above zero, and where this seat's occupant mask (if any) has no red.
                var cut = fx < 0 || fy < 0 || fx >= profile.Mask.Width || fy >= profile.Mask.Height || profile.Mask.GetPixel(fx, fy).Red <= 0
                          || (mask?.GetPixel(fx, fy).Red ?? 0) > 0;

                if (cut) pixels[y * source.Width + x] = Color.Transparent;
            }

        clip = new Texture2D(TextureConverter.Device, source.Width, source.Height);
        clip.SetData(pixels);
        clipped.Add(cacheKey, clip);

        return clip;
    }

    public void ClearClips()
    {
        foreach (Texture2D texture in clipped.Values.Concat(retired))
            texture.Dispose();
        clipped.Clear();
        retired.Clear();
    }

    public void Dispose()
    {
        ClearClips();

        foreach (Texture2D texture in textures.Values)
            texture.Dispose();
        textures.Clear();
    }
}
