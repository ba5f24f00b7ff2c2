/*
 * Immutable world object description: tile origin, allowed actions, seat slots, and occupied and
 * drawn tiles.
 */
namespace QuaviVex.Interactions;

public sealed record WorldObjectDefinition
{
    public string Id { get; init; } = "";
    public string Kind { get; init; } = "";
    public int X { get; init; }
    public int Y { get; init; }
    /// <summary>
    /// Unless set, Actions holds just "sit".
    /// </summary>
    public string[] Actions { get; init; } = ["sit"];
    public string Profile { get; init; } = "";
    public SeatSlot[] Seats { get; init; } = [];
    public TilePoint[] Footprint { get; init; } = [];
    public TilePoint[] RenderTiles { get; init; } = [];
}
