/*
 * Callback signature taking a source id, old X and Y, then the Direction last.
 */
#region

using Chaos.Geometry.Abstractions.Definitions;

#endregion

namespace Chaos.Client.Networking.Definitions;

public delegate void CreatureWalkHandler(uint sourceId, int oldX, int oldY, Direction direction);
