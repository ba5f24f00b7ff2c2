/*
 * Immutable records describing travel scene nodes, routes and an access decision with its reason.
 */
namespace Chaos.DarkAges.Travel;

public sealed record TravelSceneNode(
    string Id,
    string Name,
    int X,
    int Y,
    string Icon,
    string Animation,
    bool Accessible,
    string Reason);

/// <summary>
/// Equality compares Path by array reference, not by its contents.
/// </summary>
public sealed record TravelSceneRoute(
    string Id,
    int[][] Path,
    bool Accessible,
    bool OneWay);

public readonly record struct TravelAccess(
    bool Allowed,
    string Reason);
