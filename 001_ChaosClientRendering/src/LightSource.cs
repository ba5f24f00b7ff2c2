using Chaos.Client.Data.Models;
using Chaos.Geometry.Abstractions.Definitions;
using Microsoft.Xna.Framework;

namespace Chaos.Client.Rendering;

/// <summary>
///     Represents a light source with all data needed for rendering
/// </summary>
public readonly record struct LightSource(
    Vector2 ScreenPosition,
    int TileX,
    int TileY,
    Direction Direction,
    LightMask PixelMask,
    (int dX, int dY)[] TileOffsets);
