/*
 * Callback signature receiving a ServerTableData, holding its server entries and list-display
 * flag.
 */
namespace Chaos.Client.Networking.Definitions;

public delegate void ServerTableReceivedHandler(ServerTableData data);
