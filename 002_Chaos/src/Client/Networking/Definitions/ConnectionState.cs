/*
 * Five connection states, numbered explicitly from Disconnected (0) up to World (4).
 */
namespace Chaos.Client.Networking.Definitions;

public enum ConnectionState
{
    Disconnected = 0,
    Connecting = 1,
    Lobby = 2,
    Login = 3,
    World = 4
}
