namespace Chaos.Client.Data.Models;

/// <summary>
///     The pixel mask of a light source.
/// </summary>
public sealed class LightMask;
