/*
 * Callback signature receiving the unsigned id of a single entity to remove.
 */
namespace Chaos.Client.Networking.Definitions;

public delegate void RemoveEntityHandler(uint entityId);
