/*
 * Callback signature taking a Direction first, then the old X and Y coordinates.
 */
#region

using Chaos.Geometry.Abstractions.Definitions;

#endregion

namespace Chaos.Client.Networking.Definitions;

public delegate void ClientWalkResponseHandler(Direction direction, int oldX, int oldY);
