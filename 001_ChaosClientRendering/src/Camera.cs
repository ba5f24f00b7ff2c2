using Microsoft.Xna.Framework;

namespace Chaos.Client.Rendering;

/// <summary>
///     A view onto the isometric map. Position is the world-space point at the view's top-left.
/// </summary>
public sealed class Camera(int viewportWidth, int viewportHeight)
{
    public Vector2 Position { get; set; }
    public float Zoom { get; set; } = 1f;
    public int ViewportWidth { get; } = viewportWidth;
    public int ViewportHeight { get; } = viewportHeight;

    /// <summary>
    ///     The world pixel of the top-left of a tile's 56x28 diamond. Tile (0,0) of a 10-high map
    ///     gives (252, 0).
    /// </summary>
    public static Vector2 TileToWorld(int x, int y, int mapHeight) => new((x - y + mapHeight - 1) * 28, (x + y) * 14);

    public Vector2 WorldToScreen(Vector2 world) => (world - Position) * Zoom;

    public Vector2 ScreenToWorld(Vector2 screen) => screen / Zoom + Position;
}
