using System.IO.Compression;
using Chaos.Client.Networking;
using Chaos.DarkAges.Definitions;

namespace Chaos.Client.Tests;

public sealed class NetworkingTests
{
    private static byte[] Compress(byte[] data)
    {
        using var output = new MemoryStream();
        using (var zlib = new ZLibStream(output, CompressionLevel.Optimal))
            zlib.Write(data);

        return output.ToArray();
    }

    [Fact]
    public void ServerTableReadsEntriesCp949NamesAndTheShowListByte()
    {
        byte[] table =
        [
            2,
            1, 127, 0, 0, 1, 0x0A, 0x32, .."Relay;relay.test"u8, 0,
            // "서버" in CP949, with no URL.
            2, 127, 0, 0, 2, 0x0A, 0x33, 0xBC, 0xAD, 0xB9, 0xF6, 0,
            1
        ];

        var data = ServerTableData.Parse(Compress(table));

        Assert.Equal(
            [new ServerTableEntry(1, "127.0.0.1", 2610, "Relay", "relay.test"), new ServerTableEntry(2, "127.0.0.2", 2611, "서버", "")],
            data.Servers);
        Assert.True(data.ShowServerList);
    }

    [Fact]
    public void EmptyServerTableHasNoServers()
    {
        var data = ServerTableData.Parse(Compress([]));

        Assert.Empty(data.Servers);
        Assert.False(data.ShowServerList);
    }

    [Fact]
    public void CoilGunShotCueRoundTripsAndTimesItsImpact()
    {
        Assert.True(CoilGunShotCue.TryDecode(CoilGunShotCue.Encode(2, 3), out var direction, out var distance));
        Assert.Equal((2, 3), (direction, distance));
        Assert.False(CoilGunShotCue.TryDecode(5 << 2, out _, out _));
        // A shot at the shooter's feet still flies one tile.
        Assert.Equal((190, 190, 520), (CoilGunShotCue.ImpactDelayMs(0), CoilGunShotCue.ImpactDelayMs(1), CoilGunShotCue.ImpactDelayMs(4)));
    }

    [Theory]
    [InlineData(4, 1)]
    [InlineData(0, 5)]
    [InlineData(0, -1)]
    public void CoilGunShotCueRefusesOutOfRange(int direction, int distance)
    {
        Assert.Throws<ArgumentOutOfRangeException>(() => CoilGunShotCue.Encode((byte)direction, distance));
        if (direction == 0) Assert.Throws<ArgumentOutOfRangeException>(() => CoilGunShotCue.ImpactDelayMs(distance));
    }
}
