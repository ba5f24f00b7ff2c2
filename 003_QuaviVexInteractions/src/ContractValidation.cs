#nullable enable
namespace QuaviVex.Interactions;

/// <summary>
/// Checks and copies furniture definitions, in map tile coordinates.
/// </summary>
public static class ContractValidation {
    public static bool Definitions(WorldObjectDefinition[] definitions) {
        if (definitions.Length > InteractionProtocol.MaxObjects || definitions.Any(definition => definition is null)) return false;
        var ids = new HashSet<string>(StringComparer.Ordinal); var footprint = new HashSet<TilePoint>();
        foreach (var definition in definitions) {
            if (!Id(definition.Id) || !ids.Add(definition.Id)) return false;
            if (definition.Actions is not { Length: <= InteractionProtocol.MaxActionsPerObject } || definition.Seats is not { Length: <= InteractionProtocol.MaxSeatsPerObject }
                || definition.Footprint is not { Length: <= InteractionProtocol.MaxFootprintTilesPerObject } || definition.RenderTiles is not { Length: <= InteractionProtocol.MaxRenderTilesPerObject }) return false;
            var anchor = new TilePoint(definition.X, definition.Y);
            if (!Point(anchor) || !definition.Footprint.All(Point) || !definition.RenderTiles.All(Point)) return false;
            // One set for every object, so a tile claimed twice fails within an object or across two.
            if (!definition.Footprint.All(footprint.Add)) return false;
            var slots = new HashSet<string>(StringComparer.Ordinal);
            foreach (var seat in definition.Seats) {
                if (seat is null || !Id(seat.Id) || !slots.Add(seat.Id)) return false;
                var cell = new TilePoint(seat.X, seat.Y);
                if (!Point(cell) || seat.Approaches is not { Length: > 0 } || seat.Exits is null || !seat.Approaches.All(Point) || !seat.Exits.All(Point)) return false;
                if (seat.Direction > 3 || Math.Abs(seat.OffsetX) > InteractionProtocol.MaxOffset || Math.Abs(seat.OffsetY) > InteractionProtocol.MaxOffset || seat.Pose is not ("sit" or "lay" or "none")) return false;
                if (cell == anchor || definition.Footprint.Contains(cell)) return false;
            }
        }
        return true;
    }
    public static WorldObjectDefinition Copy(WorldObjectDefinition definition) => definition with {
        Actions = [.. definition.Actions], Seats = definition.Seats.Select(seat => seat with { Approaches = [.. seat.Approaches], Exits = [.. seat.Exits] }).ToArray(),
        Footprint = [.. definition.Footprint], RenderTiles = [.. definition.RenderTiles] };
    public static bool Point(TilePoint point) => point.X is >= 0 and <= InteractionProtocol.MaxCoordinate && point.Y is >= 0 and <= InteractionProtocol.MaxCoordinate;
    public static bool Adjacent(TilePoint a, TilePoint b) => Math.Abs(a.X - b.X) + Math.Abs(a.Y - b.Y) == 1;
    static bool Id(string? id) => !string.IsNullOrWhiteSpace(id) && id.Length <= InteractionProtocol.MaxIdLength;
}
