/*
 * Places a scene part definition on a map with position, draw order and depth.
 */
namespace Chaos.Client.Rendering;

public sealed record MapScenePart(
    MapScenePartDefinition Definition,
    string ObjectId,
    int Order,
    Microsoft.Xna.Framework.Vector2 Position,
    float Depth
    )
{
    /// <summary>
    /// Rebuilt on every read: origin at Position, width Size[0], height Size[1].
    /// </summary>
    public SceneBounds Bounds => new(Position.X, Position.Y, Definition.Size[0], Definition.Size[1]);
}
