namespace QuaviVex.Interactions;

/// <summary>
/// One usable place in a multi-seated furniture footprint.
///
/// A seat is an event target, not a static direction on the furniture. The
/// choice machine compiles <see cref="Approaches"/> into a normal move
/// destination while the seat payload travels on the intent. When the avatar
/// becomes adjacent to that authored point, a row-sit furniture script attaches
/// this seat at its (X,Y), Direction, offsets, and pose.
///
/// Approach points may be walls or multi-tile dynamic items; no occupiability
/// preflight happens at authorship. At arrival the row-sit script resolves the
/// seat cell from the avatar's relationship to <see cref="Approaches"/>:
/// the approach cell itself, an orthogonal diagonal-gap hop, an already-open
/// adjacent diagonal hop, or the unique open adjacent approach when the nominal
/// pad is currently blocked.
///
/// A seat must not be the furniture anchor (<c>0,0</c>) or a footprint pad
/// cell (<c>0..1 x 0..1</c>); anchor-relative geometry cannot distinguish
/// those from the anchor and validation rejects them before package bytes are
/// emitted. See docs/design/INTERACTION-MODEL.md and
/// docs/design/DYNAMIC-ITEM-SCRIPT-TOOLKIT.md.
/// </summary>
public sealed record SeatSlot
{
    /// <summary>
    /// Starts as an empty string, not null, so reading an unset Id never gives null. Being a
    /// string, it is compared by value in record equality.
    /// </summary>
    public string Id { get; init; } = "";

    /// <summary>
    /// Authored nominal pad offset from the furniture anchor. Runtime
    /// attachment uses the arrival-resolved cell, not this literal coordinate.
    /// </summary>
    public int X { get; init; }

    /// <summary>Authored nominal pad offset from the furniture anchor.</summary>
    public int Y { get; init; }

    /// <summary>
    /// Direction the avatar faces while occupying the pad. Omit for furniture
    /// whose seated command chooses its own world direction (for example a row
    /// of lounge chairs facing toward <c>seat &lt;n&gt;</c> at the table).
    /// </summary>
    public byte Direction { get; init; }

    /// <summary>Pixel offset of the avatar within the tile while seated.</summary>
    public int OffsetX { get; init; }

    /// <summary>Pixel offset of the avatar within the tile while seated.</summary>
    public int OffsetY { get; init; }

    /// <summary>Avatar pose vocabulary while seated (<c>sit</c> / <c>lay</c> / <c>none</c>).</summary>
    public string Pose { get; init; } = "sit";

    /// <summary>
    /// Authored operative approach points. At least one point is required for
    /// normal walking to the seat. Reachability is checked only at runtime,
    /// relative to these points; a wall is not rejected merely because it is
    /// wall authored. Furniture anchor and footprint-pad diagonal corners are
    /// validated separately because runtime arrival rejects those ambiguous
    /// points.
    /// </summary>
    public TilePoint[] Approaches { get; init; } = System.Array.Empty<TilePoint>();

    /// <summary>
    /// Tiles the avatar steps to when leaving the seat. Defaults to an empty array, not null.
    /// Record equality compares this array and Approaches by reference, so two seats with the same
    /// points in separate arrays are unequal. Init-only stops reassignment but not changes to the
    /// elements.
    /// </summary>
    public TilePoint[] Exits { get; init; } = System.Array.Empty<TilePoint>();
}
