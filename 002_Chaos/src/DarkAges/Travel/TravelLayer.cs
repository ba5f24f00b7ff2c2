/*
 * Immutable record for a travel layer: map instance, size, display defaults, optional parent,
 * fallback, destinations and routes.
 */
namespace Chaos.DarkAges.Travel;

public sealed record TravelLayer
{
    public string Id { get; init; } = "";
    public string Name { get; init; } = "";
    public string Kind { get; init; } = "regional";
    public string Region { get; init; } = "";
    public string MapInstance { get; init; } = "";
    public int MapTemplateId { get; init; }
    public int Width { get; init; }
    public int Height { get; init; }
    public string Theme { get; init; } = "orbital";
    /// <summary>
    /// Unlike the other strings this has no default, so it stays null when unset.
    /// </summary>
    public string ParentLayerId { get; init; }
    public string FallbackDestination { get; init; } = "";
    public List<TravelDestination> Destinations { get; init; } = new();
    public List<TravelRoute> Routes { get; init; } = new();
}
