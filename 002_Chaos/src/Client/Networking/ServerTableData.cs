#region

using System.Buffers.Binary;
using System.IO.Compression;
using System.Net;
using System.Text;

#endregion

namespace Chaos.Client.Networking;

/// <summary>
///     Parses decompressed server table data into a typed representation.
///     Wire format: byte serverCount, then per server: byte id, 4-byte IP, 2-byte port, null-terminated "Name;Url" in
///     CP949, then an optional trailing byte.
///     <see cref="ServerTableData" />
/// </summary>
public sealed class ServerTableData
{
    #region Properties

    /// <summary>
    ///     The server list parsed from the server table packet.
    /// </summary>
    public required List<ServerTableEntry> Servers { get; init; }

    /// <summary>
    ///     <c>True</c> if the trailing byte was present and non-zero.
    /// </summary>
    public required bool ShowServerList { get; init; }

    #endregion

    #region Methods

    /// <summary>
    ///     Registers the code pages, so that <see cref="Parse" /> can read CP949 names.
    /// </summary>
    static ServerTableData() => Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

    /// <summary>
    ///     Decompresses and parses the body of a server table packet.
    /// </summary>
    /// <param name="compressedData">The zlib-compressed packet body.</param>
    public static ServerTableData Parse(byte[] compressedData)
    {
        var decompressed = Decompress(compressedData);

        if (decompressed.Length == 0)
            return new ServerTableData
            {
                Servers = [],
                ShowServerList = false
            };

        var offset = 0;
        var count = decompressed[offset++];
        var encoding = Encoding.GetEncoding(949);
        var servers = new List<ServerTableEntry>(count);

        for (var i = 0; i < count; i++)
        {
            if (offset + 7 > decompressed.Length)
                break;

            var id = decompressed[offset++];

            var ip = new IPAddress(
                decompressed.AsSpan(offset, 4)
                            .ToArray());

            offset += 4;

            var port = BinaryPrimitives.ReadUInt16BigEndian(
                decompressed.AsSpan(offset, 2));

            offset += 2;

            var nameStart = offset;

            while (offset < decompressed.Length && decompressed[offset] != 0)
                offset++;

            var nameAndUrl = encoding.GetString(decompressed, nameStart, offset - nameStart);

            if (offset < decompressed.Length)
                offset++; // skip null terminator

            var semicolonIndex = nameAndUrl.IndexOf(';');

            string name, url;

            if (semicolonIndex >= 0)
            {
                name = nameAndUrl[..semicolonIndex];
                url = nameAndUrl[(semicolonIndex + 1)..];
            }
            else
            {
                name = nameAndUrl;
                url = string.Empty;
            }

            servers.Add(new ServerTableEntry(id, ip.ToString(), port, name, url));
        }

        var showServerList = offset < decompressed.Length && decompressed[offset] != 0;

        return new ServerTableData
        {
            Servers = servers,
            ShowServerList = showServerList
        };
    }

    private static byte[] Decompress(byte[] compressedData)
    {
        using var input = new MemoryStream(compressedData);
        using var zlib = new ZLibStream(input, CompressionMode.Decompress);
        using var output = new MemoryStream();
        zlib.CopyTo(output);

        return output.ToArray();
    }

    #endregion
}
