/*
 * Immutable integer tile coordinates with value equality, used for seat approach and exit points.
 */
namespace QuaviVex.Interactions;

public readonly record struct TilePoint(int X, int Y);
