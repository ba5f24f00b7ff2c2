/*
 * Loads a JSON transition catalog, rejects anything outside one fixed format, and then serves
 * per-map endpoint lists and animation frame numbers. Parse checks the whole catalog up front, so
 * the rest of the code can rely on unique map ids, two-element in-bounds tiles, phases from 0 to 7
 * and an interval of at least 1.
 */
using System.Text.Json;

namespace Chaos.Client.Rendering;

public sealed class TransitionLayout
{
    public string Format { get; init; } = "";
    public int FrameCount { get; init; }
    public int IntervalTicks { get; init; }
    public int[] FrameSize { get; init; } = Array.Empty<int>();
    public int[] Anchor { get; init; } = Array.Empty<int>();
    public List<TransitionMap> Maps { get; init; } = new();
    public static TransitionLayout Parse(string json)
    {
        // Deserializing the literal null yields null, which is reported as an empty catalog.
        var layout = JsonSerializer.Deserialize<TransitionLayout>(json, new JsonSerializerOptions { PropertyNameCaseInsensitive = true })
                     ?? throw new InvalidDataException("Empty transition catalog");
        if (layout.Format != "quavivex-transitions-v1" || layout.FrameCount != 8
            || layout.IntervalTicks is < 1 or > 10
            || layout.FrameSize is not [64, 64] || layout.Anchor is not [32, 48] || layout.Maps is null)
            throw new InvalidDataException("Unsupported transition catalog geometry/version");
        // Map ids must be unique across the catalog and tiles unique within each map; HashSet.Add
        // returning false marks a duplicate.
        var ids = new HashSet<int>();
        foreach (var map in layout.Maps)
        {
            if (map is null || map.MapId is < 1 or > 32767 || !ids.Add(map.MapId)
                || map.Width is < 1 or > 255 || map.Height is < 1 or > 255 || map.Endpoints is null)
                throw new InvalidDataException("Invalid or duplicate transition map");
            var tiles = new HashSet<(int X, int Y)>();
            foreach (var endpoint in map.Endpoints)
                if (endpoint is null || endpoint.Tile is not [var x, var y]
                    || x < 0 || y < 0 || x >= map.Width || y >= map.Height
                    || !tiles.Add((x, y))
                    || endpoint.Phase is < 0 or > 7
                    || endpoint.Style is not ("transfer" or "airlock" or "beam" or "boarding" or "doorway" or "hologram")
                    || endpoint.Theme is not ("civic" or "industrial" or "medical" or "habitat")
                    || endpoint.ServerVisibility && string.IsNullOrWhiteSpace(endpoint.NodeId))
                    throw new InvalidDataException("Invalid transition endpoint");
        }
        return layout;
    }

    /// <summary>
    /// Returns the stored endpoint list only when width, height and checksum all match; an unknown
    /// id or any mismatch gives null.
    /// </summary>
    public List<TransitionEndpoint>? ForMap(int id, int width, int height, ushort checksum)
    {
        var map = Maps.FirstOrDefault(m => m.MapId == id);
        return map is not null && map.Width == width && map.Height == height
               && map.Checksum == checksum ? map.Endpoints : null;
    }

    /// <summary>
    /// The tick is clamped at 0 and widened to long, so adding phase cannot overflow; tick 25,
    /// interval 4, phase 7 gives 25/4=6, 6+7=13, 13%8=5.
    /// </summary>
    public int Frame(int animationTick, int phase) => (int) (((long) Math.Max(0, animationTick) / IntervalTicks + phase) % FrameCount);
}

public sealed class TransitionMap
{
    public int MapId { get; init; }
    public int Width { get; init; }
    public int Height { get; init; }
    public ushort Checksum { get; init; }
    public List<TransitionEndpoint> Endpoints { get; init; } = new();
}

public sealed class TransitionEndpoint
{
    public string Id { get; init; } = "";
    public int[] Tile { get; init; } = Array.Empty<int>();
    /// <summary>
    /// Parse requires Tile to hold exactly two entries, so these indexes are in range for parsed
    /// data.
    /// </summary>
    public int X => Tile[0];
    public int Y => Tile[1];
    public int Depth => X + Y;
    public int Phase { get; init; }
    public string Style { get; init; } = "";
    public string Theme { get; init; } = "";
    public string NodeId { get; init; } = "";
    public bool ServerVisibility { get; init; }
    public bool Controlled { get; init; }
    /// <summary>
    /// Shifts the tile's world point by (28,14), then subtracts the 32,48 anchor, so the frame's
    /// top-left lands where its anchor meets the shifted point; the net shift is (-4,-34).
    /// </summary>
    public Microsoft.Xna.Framework.Vector2 Position(int mapHeight)
        => Camera.TileToWorld(X, Y, mapHeight) + new Microsoft.Xna.Framework.Vector2(28, 14) - new Microsoft.Xna.Framework.Vector2(32, 48);
    /// <summary>
    /// Treats the frame as a 64-pixel square scaled by zoom (128 at zoom 2) and reports it visible
    /// if any part overlaps the viewport.
    /// </summary>
    public bool IsVisible(Camera camera, int mapHeight)
    {
        var screen = camera.WorldToScreen(Position(mapHeight));
        float size = 64 * camera.Zoom;
        return screen.X < camera.ViewportWidth && screen.Y < camera.ViewportHeight
               && screen.X + size > 0 && screen.Y + size > 0;
    }
}
