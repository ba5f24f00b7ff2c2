/*
 * Callback signature that receives one ServerPacket value and returns nothing.
 */
namespace Chaos.Client.Networking.Definitions;

public delegate void PacketReceivedHandler(ServerPacket packet);
