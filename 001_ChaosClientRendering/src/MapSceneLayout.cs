/*
 * Checks a JSON scene document against the map it is loaded for, then places each object part in
 * world space and indexes it in a sparse grid of 256-pixel buckets, so the visible parts can be
 * found quickly. Parse runs first and throws on any bad object or part, and only then does the
 * private constructor build the part list and buckets. Query reads the buckets covering the
 * viewport, keeps exact intersections and sorts by Order. ActorDepth and CompareDepth supply a
 * depth ordering, and Chunks splits a rectangle into tiles.
 */
using System.Text.Json;
using Microsoft.Xna.Framework;
using SkiaSharp;

namespace Chaos.Client.Rendering;

public sealed class MapSceneLayout
{
    public MapSceneDocument Document { get; }
    public List<MapScenePart> Parts { get; } = [];
    /// <summary>
    /// Each bucket coordinate lists every part whose bounds reach that cell, so a part spanning
    /// several cells appears in several lists.
    /// </summary>
    private readonly Dictionary<Point, List<MapScenePart>> Buckets = [];
    private const int BUCKET_SIZE = 256;

    private MapSceneLayout(MapSceneDocument document)
    {
        Document = document;

        foreach (var sceneObject in document.Objects)
            foreach (var definition in sceneObject.Parts)
            {
                // Adding (28, 14) to the tile's world position gives its center. The visual
                // position subtracts the pixel anchor and adds the offset.
                var center = Camera.TileToWorld(sceneObject.Tile[0], sceneObject.Tile[1], document.Height) + new Vector2(28f, 14f);
                var visual = center - new Vector2(definition.PixelAnchor[0], definition.PixelAnchor[1]) + new Vector2(definition.PixelOffset[0], definition.PixelOffset[1]);
                // The count taken before the add gives each part a running index in build order.
                // The sort depth is tileX + tileY plus the sort anchor, so tile (3, 5) with anchor
                // (0.5, 1) gives 9.5.
                var part = new MapScenePart(definition, sceneObject.Id, Parts.Count, visual, sceneObject.Tile[0] + sceneObject.Tile[1] + definition.SortAnchor[0] + definition.SortAnchor[1]);
                Parts.Add(part);
                foreach (var key in GetBuckets(part.Bounds))
                {
                    if (!Buckets.TryGetValue(key, out var bucket)) Buckets[key] = bucket = [];
                    bucket.Add(part);
                }
            }
    }

    public static MapSceneLayout Parse(string json, int mapId, int width, int height, ushort checksum)
    {
        var document = JsonSerializer.Deserialize<MapSceneDocument>(json, new JsonSerializerOptions(JsonSerializerDefaults.Web))
                ?? throw new InvalidDataException("Empty scene document");

        // The format tag, map ID, size and checksum must all match the caller's map, or nothing is
        // loaded.
        if (document.Format != "quavivex-map-scene-v1" ||
            document.MapId != mapId || document.Width != width || document.Height != height ||
            document.MapChecksum != checksum)
            throw new InvalidDataException("Scene map ID, dimensions or checksum mismatch");

        if (document.Objects == null) throw new InvalidDataException("Missing scene objects");

        // Ordinal comparison keeps IDs that differ only in case distinct, and a repeated ID
        // throws.
        var ids = new HashSet<string>(StringComparer.Ordinal);
        foreach (var sceneObject in document.Objects)
        {
            if (sceneObject == null || string.IsNullOrWhiteSpace(sceneObject.Id) || !ids.Add(sceneObject.Id) ||
                sceneObject.Tile == null || sceneObject.Tile.Length != 2 || sceneObject.CollisionFootprint == null || sceneObject.Parts == null ||
                sceneObject.Tile[0] < 0 || sceneObject.Tile[0] >= width || sceneObject.Tile[1] < 0 || sceneObject.Tile[1] >= height)
                throw new InvalidDataException("Invalid scene object ID or origin");

            // Footprint cells must lie inside the map and must not repeat.
            var footprint = new HashSet<Point>();
            foreach (var cell in sceneObject.CollisionFootprint)
                if (cell == null || cell.Length != 2 || cell[0] < 0 || cell[0] >= width || cell[1] < 0 || cell[1] >= height ||
                    !footprint.Add(new Point(cell[0], cell[1])))
                    throw new InvalidDataException("Invalid physical footprint");

            foreach (var part in sceneObject.Parts)
            {
                // SourceRect width and height must equal Size, with each edge in 1..32768. The
                // image path must be relative, and the hash must be exactly 64 hex characters in
                // either case.
                if (part == null || part.Size == null || part.SourceRect == null || part.Size.Length != 2 ||
                    part.Size.Any(v => v <= 0 || v > 32768) || part.SourceRect.Length != 4 ||
                    part.SourceRect[0] < 0 || part.SourceRect[1] < 0 ||
                    part.SourceRect[2] != part.Size[0] || part.SourceRect[3] != part.Size[1] ||
                    !IsPair(part.PixelAnchor) || !IsPair(part.PixelOffset) || !IsPair(part.SortAnchor) ||
                    part.Layer is not ("ground" or "world" or "foreground") ||
                    part.Blend is not ("alpha" or "screen" or "additive") ||
                    string.IsNullOrWhiteSpace(part.Image) || Path.IsPathRooted(part.Image) || part.Sha256 == null ||
                    part.Sha256.Length != 64 || part.Sha256.Any(c => !Uri.IsHexDigit(c)))
                    throw new InvalidDataException("Invalid scene part geometry, layer, image or hash");
            }
        }

        return new MapSceneLayout(document);
    }

    /// <summary>
    /// Fails on null, on a length other than two, or on NaN or infinity.
    /// </summary>
    private static bool IsPair(float[] values)
        => values != null && values.Length == 2 && values.All(float.IsFinite);

    public List<MapScenePart> Query(Camera camera)
    {
        // Dividing the screen size by zoom gives world units, so 1280 pixels at zoom 2 span 640.
        var viewportCorner = camera.ScreenToWorld(Vector2.Zero);
        var viewport = new SceneBounds(viewportCorner.X, viewportCorner.Y,
            camera.ViewportWidth / camera.Zoom, camera.ViewportHeight / camera.Zoom);
        // The set drops the repeats left by parts that sit in several buckets.
        var result = new HashSet<MapScenePart>();

        foreach (var key in GetBuckets(viewport))
            if (Buckets.TryGetValue(key, out var candidates))
                foreach (var part in candidates)
                    if (part.Bounds.Intersects(viewport)) result.Add(part);

        return result.OrderBy(p => p.Order).ToList();
    }

    private static IEnumerable<Point> GetBuckets(SceneBounds bounds)
    {
        // Floor puts negative coordinates in the right cell: X = -10 falls in bucket -1, not 0.
        // The max edge is inclusive, so X 0 with width 256 yields buckets 0 and 1.
        var minX = (int)MathF.Floor(bounds.X / BUCKET_SIZE);
        var minY = (int)MathF.Floor(bounds.Y / BUCKET_SIZE);
        var maxX = (int)MathF.Floor((bounds.X + bounds.Width) / BUCKET_SIZE);
        var maxY = (int)MathF.Floor((bounds.Y + bounds.Height) / BUCKET_SIZE);
        for (var y = minY; y <= maxY; y++)
            for (var x = minX; x <= maxX; x++)
                yield return new Point(x, y);
    }

    /// <summary>
    /// Each 14 pixels of vertical offset adds one depth unit, so tile (2, 3) with offset Y 7 gives
    /// 5.5.
    /// </summary>
    public static float ActorDepth(int tileX, int tileY, Vector2 visualOffset) => tileX + tileY + visualOffset.Y / 14f;

    /// <summary>
    /// Ties on depth fall back to category, then to order.
    /// </summary>
    public static int CompareDepth(float depthA, int categoryA, int orderA, float depthB, int categoryB, int orderB)
    {
        var result = depthA.CompareTo(depthB);
        if (result == 0) result = categoryA.CompareTo(categoryB);
        return result == 0 ? orderA.CompareTo(orderB) : result;
    }

    /// <summary>
    /// The rectangle is split row by row, so a 300×100 source with maxEdge 128 yields widths 128,
    /// 128 and 44, each 100 high. An empty source yields nothing.
    /// </summary>
    public static IEnumerable<Rectangle> Chunks(Rectangle source, int maxEdge)
    {
        if (maxEdge <= 0) throw new ArgumentOutOfRangeException(nameof(maxEdge));
        for (var y = 0; y < source.Height; y += maxEdge)
        for (var x = 0; x < source.Width; x += maxEdge)
            yield return new Rectangle(source.X + x, source.Y + y,
                Math.Min(maxEdge, source.Width - x), Math.Min(maxEdge, source.Height - y));
    }
}
