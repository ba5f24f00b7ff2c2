// Stand-in for the Chaos.Packets.Abstractions package's marker interface (not usable here),
// which WorldActorStateArgs implements.

namespace Chaos.Packets.Abstractions;

public interface IPacketSerializable;
