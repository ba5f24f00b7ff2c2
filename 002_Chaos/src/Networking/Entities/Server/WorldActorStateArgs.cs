/*
 * Mutable record holding one actor's state for a server packet; it has no logic, and its property
 * types set each field's range.
 */
using Chaos.DarkAges.Definitions;
using Chaos.Packets.Abstractions;

namespace Chaos.Networking.Entities.Server;

public sealed record WorldActorStateArgs : IPacketSerializable
{
    public uint EntityId { get; set; }
    public uint Revision { get; set; }
    public AmbientActivity Activity { get; set; }
    /// <summary>
    /// As a ushort, the duration is capped at 65535 milliseconds.
    /// </summary>
    public ushort MoveDurationMs { get; set; }
    public uint OwnerId { get; set; }
    public byte HoverPixels { get; set; }
    public ushort Phase { get; set; }
    public short OffsetX { get; set; }
    public short OffsetY { get; set; }
}
