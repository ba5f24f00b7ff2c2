/*
 * Immutable record tying a source map tile at X, Y to a layer id, destination id and requirements.
 */
namespace Chaos.DarkAges.Travel;

public sealed record TravelEntrance
{
    public string SourceMap { get; init; } = "";
    public int X { get; init; }
    public int Y { get; init; }
    public string LayerId { get; init; } = "";
    public string DestinationId { get; init; } = "";
    public List<TravelRequirement> Requirements { get; init; } = new();
}
