namespace Chaos.Client.Rendering;

/// <summary>
///     A world-space rectangle.
/// </summary>
public readonly record struct SceneBounds(float X, float Y, float Width, float Height)
{
    /// <summary>
    ///     True where the two share some area; rectangles that only touch at an edge do not intersect.
    /// </summary>
    public bool Intersects(SceneBounds other)
        => X < other.X + other.Width && other.X < X + Width && Y < other.Y + other.Height && other.Y < Y + Height;
}
