/*
 * Callback signature taking an unsigned source id followed by a Direction.
 */
#region

using Chaos.Geometry.Abstractions.Definitions;

#endregion

namespace Chaos.Client.Networking.Definitions;

public delegate void CreatureTurnHandler(uint sourceId, Direction direction);
