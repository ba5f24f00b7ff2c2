/*
 * Six single-bit flags in a byte, one per world-entry step, combined with bitwise OR.
 */
namespace Chaos.Client.Networking.Definitions;

[Flags]
public enum WorldEntryState : byte
{
    None = 0,
    UserId = 1 << 0,
    MapInfo = 1 << 1,
    MapLoaded = 1 << 2,
    MapChangeComplete = 1 << 3,
    Location = 1 << 4,
    Attributes = 1 << 5,
    /// <summary>
    /// All six step bits set together: 1+2+4+8+16+32 gives 63.
    /// </summary>
    AllRequired = UserId | MapInfo | MapLoaded | MapChangeComplete | Location | Attributes
}
