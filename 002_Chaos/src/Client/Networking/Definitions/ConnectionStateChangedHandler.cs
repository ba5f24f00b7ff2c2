/*
 * Callback signature receiving the previous ConnectionState first and the new one second.
 */
namespace Chaos.Client.Networking.Definitions;

public delegate void ConnectionStateChangedHandler(ConnectionState oldState, ConnectionState newState);
