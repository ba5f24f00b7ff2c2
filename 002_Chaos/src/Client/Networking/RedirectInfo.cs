namespace Chaos.Client.Networking;

/// <summary>
///     Where the server redirects the client to.
/// </summary>
public sealed class RedirectInfo;
