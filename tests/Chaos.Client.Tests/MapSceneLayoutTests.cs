using System.Text.Json;
using Chaos.Client.Rendering;
using Microsoft.Xna.Framework;

namespace Chaos.Client.Tests;

public sealed class MapSceneLayoutTests
{
    private static object Part(int size, float anchor, string layer = "world")
        => new
        {
            Image = "parts/a.png", Sha256 = new string('a', 64), Size = new[] { size, size }, SourceRect = new[] { 0, 0, size, size },
            PixelAnchor = new[] { anchor, anchor * 2 }, PixelOffset = new[] { 0f, 4f }, SortAnchor = new[] { .5f, 1f }, Layer = layer, Blend = "alpha"
        };

    private static string Document(string secondId = "far", string layer = "world")
        => JsonSerializer.Serialize(new
        {
            Format = "quavivex-map-scene-v1", MapId = 1, Width = 100, Height = 100, MapChecksum = 7,
            Objects = new[]
            {
                new { Id = "near", Tile = new[] { 3, 5 }, CollisionFootprint = new[] { new[] { 3, 5 } }, Parts = new[] { Part(300, 30), Part(10, 0, layer) } },
                new { Id = secondId, Tile = new[] { 90, 90 }, CollisionFootprint = new[] { new[] { 90, 90 } }, Parts = new[] { Part(10, 0) } }
            }
        }, new JsonSerializerOptions(JsonSerializerDefaults.Web));

    [Fact]
    public void QueryGivesThePartsInViewOnceEachInDocumentOrder()
    {
        var layout = MapSceneLayout.Parse(Document(), 1, 100, 100, 7);

        // Tile (3,5) centres at (2744, 126); anchor (30, 60) and offset (0, 4) put the part at (2714, 70).
        Assert.Equal(new Vector2(2714, 70), layout.Parts[0].Position);
        Assert.Equal(9.5f, layout.Parts[0].Depth);

        // The 300x300 part spans four buckets and still comes back once.
        var parts = layout.Query(new Camera(640, 480) { Position = new Vector2(2700, 0) });

        Assert.Equal([0, 1], parts.Select(part => part.Order));
        Assert.All(parts, part => Assert.Equal("near", part.ObjectId));
    }

    [Theory]
    [InlineData("far", "world", 8)]
    [InlineData("near", "world", 7)]
    [InlineData("far", "sky", 7)]
    public void RefusesAMismatchedChecksumADuplicateIdAndABadPart(string secondId, string layer, int checksum)
        => Assert.Throws<InvalidDataException>(() => MapSceneLayout.Parse(Document(secondId, layer), 1, 100, 100, (ushort)checksum));

    [Fact]
    public void ChunksAndDepthsFollowTheirExamples()
    {
        Assert.Equal([256, 256, 88], MapSceneLayout.Chunks(new Rectangle(0, 0, 600, 10), 256).Select(chunk => chunk.Width));
        Assert.Empty(MapSceneLayout.Chunks(Rectangle.Empty, 256));
        Assert.Equal(8.5f, MapSceneLayout.ActorDepth(3, 5, new Vector2(0, 7)));
        Assert.True(MapSceneLayout.CompareDepth(9f, 0, 5, 9f, 1, 0) < 0);
        Assert.True(MapSceneLayout.CompareDepth(9f, 1, 5, 9f, 1, 0) > 0);
        Assert.True(MapSceneLayout.CompareDepth(8f, 2, 5, 9f, 0, 0) < 0);
    }
}
