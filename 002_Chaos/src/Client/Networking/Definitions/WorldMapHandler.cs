/*
 * Callback signature that receives one WorldMapArgs value and returns nothing.
 */
#region

using Chaos.Networking.Entities.Server;

#endregion

namespace Chaos.Client.Networking.Definitions;

public delegate void WorldMapHandler(WorldMapArgs args);
