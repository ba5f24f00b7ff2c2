/*
 * Immutable record holding a travel layer's name, region, kind, map id and size, with its scene
 * nodes and routes.
 */
#region

using System.Text.Json;
using QuaviVex.Interactions;

#endregion

namespace Chaos.DarkAges.Travel;

public sealed record TravelScene
{
    public string LayerId { get; init; } = "";
    public string Name { get; init; } = "";
    public string Region { get; init; } = "";
    public string Kind { get; init; } = "";
    public int MapId { get; init; }
    public int Width { get; init; }
    public int Height { get; init; }
    /// <summary>
    /// Holds TravelSceneNode entries, not the TravelDestination type that TravelLayer uses.
    /// </summary>
    public List<TravelSceneNode> Destinations { get; init; } = new();
    public List<TravelSceneRoute> Routes { get; init; } = new();
}
