namespace Chaos.Client.Networking;

/// <summary>
///     A single entry in the chaos server table
/// </summary>
public sealed record ServerTableEntry(
    byte Id,
    string Address,
    int Port,
    string Name,
    string Description
);
