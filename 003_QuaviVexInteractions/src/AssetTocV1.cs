namespace QuaviVex.Interactions;

/// <summary>
/// The table of contents of a seating asset pack. File names are relative to the pack's folder.
/// </summary>
public sealed record AssetTocV1
{
    public const int FormatVersion = InteractionProtocol.AssetVersion;
    /// <summary>
    /// The format version the pack was written in; a reader accepts only its own FormatVersion.
    /// </summary>
    public int Version { get; init; }
    public AssetProfileV1[] Profiles { get; init; } = [];
}

public sealed record AssetProfileV1
{
    public string Name { get; init; } = "";
    public int OriginX { get; init; }
    public int OriginY { get; init; }
    public string Front { get; init; } = "";
    public string Rear { get; init; } = "";
    public string Mask { get; init; } = "";
    /// <summary>
    /// Seat slot id to occupant mask file.
    /// </summary>
    public Dictionary<string, string> OccupantMasks { get; init; } = [];
}
