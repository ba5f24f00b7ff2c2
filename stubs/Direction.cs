// Stand-in for the Chaos.Geometry.Abstractions package's Direction enum (not usable here); only
// the type is referenced, by LightSource and the walk and turn handlers.

namespace Chaos.Geometry.Abstractions.Definitions;

public enum Direction : byte
{
    Up = 0,
    Right = 1,
    Down = 2,
    Left = 3
}
