/*
 * Immutable pairing of an actor with the object, seat slot and approach tile it uses.
 */
namespace QuaviVex.Interactions;

public sealed record SeatSession(
    uint ActorId,
    WorldObjectDefinition Object,
    SeatSlot Slot,
    TilePoint Approach);
