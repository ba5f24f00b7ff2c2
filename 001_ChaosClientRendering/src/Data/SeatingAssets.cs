using System.Text.Json;
using QuaviVex.Interactions;
using SkiaSharp;

namespace Chaos.Client.Data;

/// <summary>
///     An installed seating pack: the <see cref="SeatingProfile" /> of each furniture profile name.
/// </summary>
public sealed class SeatingAssets(Dictionary<string, SeatingProfile> profiles)
{
    /// <summary>
    ///     Null while no pack is installed.
    /// </summary>
    public static SeatingAssets? Installed { get; set; }

    public IReadOnlyDictionary<string, SeatingProfile> Profiles { get; } = profiles;

    /// <summary>
    ///     Reads a pack from its folder: <c>toc.json</c>, an <see cref="AssetTocV1" /> whose version must
    ///     be <see cref="AssetTocV1.FormatVersion" />, and the PNG files it names, relative to the folder.
    /// </summary>
    public static SeatingAssets Load(string directory)
    {
        var toc = JsonSerializer.Deserialize<AssetTocV1>(File.ReadAllText(Path.Combine(directory, "toc.json")), new JsonSerializerOptions(JsonSerializerDefaults.Web))
                  ?? throw new InvalidDataException("Empty seating asset table of contents");

        if (toc.Version != AssetTocV1.FormatVersion)
            throw new InvalidDataException($"Unsupported seating asset format version {toc.Version}");

        return new SeatingAssets(toc.Profiles.ToDictionary(
            profile => profile.Name,
            profile => new SeatingProfile(
                profile.OriginX,
                profile.OriginY,
                Bitmap(profile.Front),
                Bitmap(profile.Rear),
                Bitmap(profile.Mask),
                profile.OccupantMasks.ToDictionary(mask => mask.Key, mask => Bitmap(mask.Value), StringComparer.Ordinal)),
            StringComparer.Ordinal));

        SKBitmap Bitmap(string file)
            => SKBitmap.Decode(Path.Combine(directory, file)) ?? throw new InvalidDataException($"Unreadable seating image: {file}");
    }
}

/// <summary>
///     One furniture design: its offset from the footprint centre to the sprite's top-left, its front
///     and rear halves, its silhouette mask and an occupant mask per seat slot id.
/// </summary>
public sealed record SeatingProfile(
    int OriginX,
    int OriginY,
    SKBitmap Front,
    SKBitmap Rear,
    SKBitmap Mask,
    IReadOnlyDictionary<string, SKBitmap> OccupantMasks);
