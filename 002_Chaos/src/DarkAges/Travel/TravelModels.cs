/*
 * Immutable records describing travel data: destinations with map placement, target map and spawn
 * point, display and visibility settings; routes with From and To strings, a type, one-way flag
 * and coordinate lists; and requirements each pairing a kind and key with a numeric range.
 * Destinations and routes both hold lists of requirements. The one computed member is
 * DiscoveryCounter, which picks a destination's discovery key.
 */
namespace Chaos.DarkAges.Travel;

/// <summary>
/// Unset fields fall back to these defaults, so an entry giving only Key has Kind "counter",
/// Minimum 1 and Maximum int.MaxValue.
/// </summary>
public sealed record TravelRequirement
{
    public string Kind { get; init; } = "counter";
    public string Key { get; init; } = "";
    public int Minimum { get; init; } = 1;
    public int Maximum { get; init; } = int.MaxValue;
    public string Value { get; init; } = "";
    public string Reason { get; init; } = "Transit clearance required.";
}

public sealed record TravelDestination
{
    public string Id { get; init; } = "";
    public string Name { get; init; } = "";
    public int X { get; init; }
    public int Y { get; init; }
    public string TargetMap { get; init; } = "";
    public string TargetLayer { get; init; } = "";
    public string TargetDestination { get; init; } = "";
    public int SpawnX { get; init; }
    public int SpawnY { get; init; }
    public string Icon { get; init; } = "station";
    public string Animation { get; init; } = "beacon";
    public string Visibility { get; init; } = "always";
    /// <summary>
    /// Leaving this null makes DiscoveryCounter build the key from the given layer and Id instead.
    /// </summary>
    public string? DiscoveryKey { get; init; }
    public string TravelType { get; init; } = "transit";
    /// <summary>
    /// Both lists default to empty rather than null, so an unset list can be enumerated without a
    /// null check.
    /// </summary>
    public List<TravelRequirement> Requirements { get; init; } = [];
    public List<TravelRequirement> VisibilityRequirements { get; init; } = [];
    public string? ReturnDestination { get; init; }

    /// <summary>
    /// A non-null DiscoveryKey is used as given; otherwise the key is built from the layer and Id,
    /// so layer "orbit" and Id "dock" give "quavivex:discovered:orbit:dock".
    /// </summary>
    public string DiscoveryCounter(string layer) =>
        DiscoveryKey ?? $"quavivex:discovered:{layer}:{Id}";
}

public sealed record TravelRoute
{
    public string Id { get; init; } = "";
    public string From { get; init; } = "";
    public string To { get; init; } = "";
    public string TravelType { get; init; } = "transit";
    public bool OneWay { get; init; }
    /// <summary>
    /// Both default to empty jagged arrays, and nothing here fixes the length of each inner array.
    /// </summary>
    public int[][] Waypoints { get; init; } = [];
    public int[][] Path { get; init; } = [];
    public List<TravelRequirement> Requirements { get; init; } = [];
}
