using System;
using System.Collections.Generic;

namespace Chaos.Client.Rendering;

/// <summary>
///     A portable map scene document: the per-part inputs of a map render.
/// </summary>
/// <remarks>
///     Holds only JSON-friendly data: the map id, its dimensions and checksum, the render-order
///     format tag and the ordered object/part records.
/// </remarks>
public sealed class MapSceneDocument
{
    #region Map layout & identity

    /// <summary>
    ///     The map id.
    /// </summary>
    public int MapId { get; set; }

    /// <summary>
    ///     The map width, in tiles.
    /// </summary>
    public int Width { get; set; }

    /// <summary>
    ///     The map height, in tiles.
    /// </summary>
    public int Height { get; set; }

    /// <summary>
    ///     The map content checksum.
    /// </summary>
    public ushort MapChecksum { get; set; }

    /// <summary>
    ///     Render-order format tag.
    /// </summary>
    public string Format { get; set; } = "";

    /// <summary>
    ///     The scene object set, in order.
    /// </summary>
    public List<MapSceneObject> Objects { get; set; } = new();
    #endregion
}

/// <summary>
///     One authored object placed on the map, resolved into its part stack.
/// </summary>
public sealed class MapSceneObject
{
    #region Identity & placement (map.dat layout)

    /// <summary>
    ///     Identifier of the object within the scene.
    /// </summary>
    public string Id { get; set; } = "";

    /// <summary>
    ///     The variation key of the placement.
    /// </summary>
    public string Key { get; set; } = "";

    /// <summary>
    ///     Authored tile position <c>[x, y]</c>.
    /// </summary>
    public int[] Tile { get; set; } = Array.Empty<int>();

    /// <summary>
    ///     Collision footprint in tile space, inclusive ranges:
    ///     <c>[[minX, maxX], [minY, maxY]]</c>. This is distinct from pixel bounds.
    /// </summary>
    public List<int[]> CollisionFootprint { get; set; } = new();

    /// <summary>
    ///     The ordered part stack for this object as placed at <see cref="Tile" />.
    /// </summary>
    public List<MapScenePartDefinition> Parts { get; set; } = new();
    #endregion
}

/// <summary>
///     One draw part of a <see cref="MapSceneObject" />.
/// </summary>
public sealed class MapScenePartDefinition
{
    #region Artwork

    /// <summary>
    ///     The source image key for the part.
    /// </summary>
    public string Image { get; set; } = "";

    /// <summary>
    ///     SHA-256 of the source image bytes.
    /// </summary>
    public string Sha256 { get; set; } = "";
    #endregion

    #region Resolved geometry

    /// <summary>
    ///     Resolved image size in pixels, <c>[width, height]</c>.
    /// </summary>
    public int[] Size { get; set; } = Array.Empty<int>();

    /// <summary>
    ///     Resolved source rectangle within the source image, <c>[x, y, width, height]</c>.
    /// </summary>
    public int[] SourceRect { get; set; } = Array.Empty<int>();

    /// <summary>
    ///     The per-part anchor <c>[x, y]</c> in pixels.
    /// </summary>
    public float[] PixelAnchor { get; set; } = Array.Empty<float>();

    /// <summary>
    ///     The per-part offset <c>[x, y]</c>. Defaults to <c>[0,0]</c>.
    /// </summary>
    public float[] PixelOffset { get; set; } = new float[2];

    /// <summary>
    ///     The render-sort anchor in pixels within the part.
    /// </summary>
    public float[] SortAnchor { get; set; } = Array.Empty<float>();

    /// <summary>
    ///     The layer of the part ("world" default).
    /// </summary>
    public string Layer { get; set; } = "world";

    /// <summary>
    ///     The blend tag of the part ("alpha" default).
    /// </summary>
    public string Blend { get; set; } = "alpha";
    #endregion
}
