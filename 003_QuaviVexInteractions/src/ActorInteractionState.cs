/*
 * Immutable per-actor snapshot of tile position, facing and optional seat placement, identified by
 * ActorId and versioned by Revision.
 */
using System.Text.Json.Serialization;

namespace QuaviVex.Interactions;

public sealed record ActorInteractionState
{
    public uint ActorId { get; init; }
    public long Revision { get; init; }
    public int X { get; init; }
    public int Y { get; init; }
    public byte Direction { get; init; }
    public string? ObjectId { get; init; }
    public string? SlotId { get; init; }
    public string? Pose { get; init; }
    public int OffsetX { get; init; }
    public int OffsetY { get; init; }

    /// <summary>
    /// Derived from ObjectId alone and kept out of JSON, so it is never serialized.
    /// </summary>
    [JsonIgnore]
    public bool IsSeated => ObjectId is not null;
}
