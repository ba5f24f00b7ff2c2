/*
 * Callback signature with no parameters and no return value, named for disconnection.
 */
namespace Chaos.Client.Networking.Definitions;

public delegate void DisconnectedHandler();
