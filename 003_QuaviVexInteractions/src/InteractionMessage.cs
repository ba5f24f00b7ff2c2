/*
 * A sealed record with init-only properties carrying one interaction message, filled by object
 * initializers.
 */
namespace QuaviVex.Interactions;

public sealed record InteractionMessage
{
    public InteractionMessageType Type { get; init; }
    /// <summary>
    /// When an initializer omits them, Version and AssetVersion take the current
    /// InteractionProtocol and AssetTocV1 constants.
    /// </summary>
    public int Version { get; init; } = InteractionProtocol.Version;
    public int AssetVersion { get; init; } = AssetTocV1.FormatVersion;
    public int MapId { get; init; }
    public Guid Generation { get; init; }
    public long RequestId { get; init; }
    public string? ObjectId { get; init; }
    public string? SlotId { get; init; }
    public string? Action { get; init; }
    public byte? Direction { get; init; }
    public bool Accepted { get; init; }
    public string? Reason { get; init; }
    public ActorInteractionState? State { get; init; }
    /// <summary>
    /// Starts as an empty array rather than null when no objects are supplied.
    /// </summary>
    public WorldObjectDefinition[] Objects { get; init; } = [];
    public int Index { get; init; }
    public int Count { get; init; }
    public long Revision { get; init; }
}
