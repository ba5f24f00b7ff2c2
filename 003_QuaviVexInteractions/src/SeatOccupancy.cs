/*
 * Tracks which actor occupies which seat slot on validated furniture. Two pieces of state must
 * change together: actors maps each actor to its session, and claims holds each occupied (object,
 * slot) pair. TrySit checks a request and then records the claim and the session, while TryStand
 * or Release removes both. Every session handed out goes through Copy.
 */
#nullable enable
namespace QuaviVex.Interactions;

public sealed class SeatOccupancy {
    /// <summary>
    /// HashSet.Add returning false on an existing (object id, slot id) pair is how TrySit detects
    /// an occupied seat.
    /// </summary>
    readonly Dictionary<string, WorldObjectDefinition> objects; readonly Dictionary<uint, SeatSession> actors = []; readonly HashSet<(string Object, string Slot)> claims = [];
    public SeatOccupancy(IEnumerable<WorldObjectDefinition> definitions) {
        ArgumentNullException.ThrowIfNull(definitions);
        // At most MaxObjects + 1 items are read, so an overlong sequence is never enumerated in
        // full but still shows the validator more than the cap.
        var copied = definitions.Take(InteractionProtocol.MaxObjects + 1).ToArray();
        if (!ContractValidation.Definitions(copied)) throw new ArgumentException("Furniture definitions contain invalid identifiers, coordinates, overlapping components, or seat rules.", nameof(definitions));
        // ToDictionary throws if two definitions share an id.
        objects = copied.Select(ContractValidation.Copy).ToDictionary(definition => definition.Id, StringComparer.Ordinal);
    }
    public IReadOnlyList<WorldObjectDefinition> Definitions => Array.AsReadOnly(objects.Values.Select(ContractValidation.Copy).ToArray());
    public SeatSession? Get(uint actorId) => actors.TryGetValue(actorId, out var session) ? Copy(session) : null;
    public bool TrySit(uint actorId, TilePoint actorPosition, string objectId, string slotId, out SeatSession? session, out string reason) {
        session = null; reason = "";
        // This runs before any other check. A seated actor who asks for the same object and slot
        // gets success again, and any other request fails.
        if (actors.TryGetValue(actorId, out var existing)) { if (existing.Object.Id != objectId || existing.Slot.Id != slotId) { reason = "You are already sitting."; return false; } session = Copy(existing); return true; }
        if (actorId == 0 || objectId is null || !objects.TryGetValue(objectId, out var physical)) { reason = "That furniture is unavailable."; return false; }
        var seat = physical.Seats.FirstOrDefault(candidate => candidate.Id == slotId);
        if (seat is null) { reason = "That seat is unavailable."; return false; }
        if (!ContractValidation.Point(actorPosition) || !seat.Approaches.Contains(actorPosition) || !ContractValidation.Adjacent(actorPosition, new(seat.X, seat.Y))) { reason = "Move next to the seat before sitting."; return false; }
        // The claim is taken only after every check has passed, so a failed request leaves claims
        // unchanged. The actors.Add below cannot collide, because seated actors have already
        // returned.
        if (!claims.Add((objectId, slotId))) { reason = "That seat is occupied."; return false; }
        var admitted = new SeatSession(actorId, physical, seat, actorPosition);
        actors.Add(actorId, admitted); session = Copy(admitted);
        return true;
    }
    public bool TryStand(uint actorId, Func<TilePoint, bool> canExit, byte? preferredDirection, out TilePoint exit, out string reason) {
        ArgumentNullException.ThrowIfNull(canExit); exit = default; reason = "";
        if (!actors.TryGetValue(actorId, out var session)) { reason = "You are not sitting."; return false; }
        // A null preferredDirection makes the lifted comparison false, so only values 4 to 255 are
        // rejected.
        if (preferredDirection > 3) { reason = "That exit direction is invalid."; return false; }
        // Exits in the preferred direction rank 0, the approach tile ranks 1, and all others rank
        // 2. OrderBy is stable, so ties keep their order in Exits.
        var ordered = session.Slot.Exits.OrderBy(point => preferredDirection is byte direction && Direction(session.Slot, point) == direction ? 0 : point == session.Approach ? 1 : 2);
        // Release runs only after an exit is accepted, so a failure leaves the actor seated.
        foreach (var candidate in ordered) { if (!canExit(candidate)) continue; exit = candidate; Release(actorId); return true; }
        reason = "There is no clear space to stand."; return false;
    }
    public SeatSession? Release(uint actorId) { if (!actors.Remove(actorId, out var session)) return null; claims.Remove((session.Object.Id, session.Slot.Id)); return Copy(session); }
    static SeatSession Copy(SeatSession session) { var physical = ContractValidation.Copy(session.Object); return session with { Object = physical, Slot = physical.Seats.Single(slot => slot.Id == session.Slot.Id) }; }
    /// <summary>
    /// Y is tested first, so for a seat at (5,5) the diagonal exit (6,4) gives 0 (up), not 1.
    /// </summary>
    static byte Direction(SeatSlot seat, TilePoint exit) => exit.Y < seat.Y ? (byte)0 : exit.X > seat.X ? (byte)1 : exit.Y > seat.Y ? (byte)2 : (byte)3;
}
