using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Chaos.Client.Rendering;

/// <summary>
///     Represents a region within a shared atlas texture. Zero-allocation, stack-storable.
/// </summary>
public readonly record struct AtlasRegion(
    Texture2D Atlas,
    Rectangle SourceRect);
