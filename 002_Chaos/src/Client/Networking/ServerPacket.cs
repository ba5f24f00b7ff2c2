namespace Chaos.Client.Networking;

/// <summary>
///     A packet received from the server.
/// </summary>
public sealed class ServerPacket;
