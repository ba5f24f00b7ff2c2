/*
 * Tests parsing of a JSON transition catalog and drawing of transition endpoints. The layout tests
 * build a catalog with one map and two endpoints, then check endpoint lookup by map id, size and
 * checksum, frame selection from tick and phase, and rejection of a bad frame count or endpoint
 * tile. The renderer tests draw the catalog entry for map 1 through the shared fixture and check
 * visible endpoints, texture uploads, server gating, per-theme colours and behaviour after
 * disposal.
 */
using Chaos.Client.Rendering;
using Microsoft.Xna.Framework;

namespace Chaos.Client.Tests;

public sealed class TransitionLayoutTests
{
    /// <summary>
    /// The defaults give a valid catalog; the parameters let theory rows change the frame count and
    /// the second endpoint's tile x.
    /// </summary>
    private static string Catalog(int frameCount = 8, int secondX = 3)
        => $$"""
             { "format": "quavivex-transitions-v1", "frameCount": {{frameCount}}, "intervalTicks": 3, "frameSize": [64, 64], "anchor": [32, 48],
               "maps": [{ "mapId": 5, "width": 8, "height": 8, "checksum": 9, "endpoints": [
                 { "id": "a", "tile": [2, 2], "style": "beam", "theme": "medical" },
                 { "id": "b", "tile": [{{secondX}}, 2], "style": "doorway", "theme": "civic" } ] }] }
             """;

    [Fact]
    public void ParseGivesTheMapsEndpoints()
    {
        var layout = TransitionLayout.Parse(Catalog());

        Assert.Equal(["a", "b"], layout.ForMap(5, 8, 8, 9)!.Select(endpoint => endpoint.Id));
        // With interval 3, tick 10 and phase 5: 10/3 = 3, 3 + 5 = 8, 8 % 8 = 0.
        Assert.Equal(0, layout.Frame(10, 5));
        // A negative tick still yields an in-range frame, here equal to the phase.
        Assert.Equal(2, layout.Frame(-4, 2));
    }

    /// <summary>
    /// Row (6, 3) changes the frame count from 8, row (8, 2) puts b on a's tile (2, 2), and row (8,
    /// 8) puts b at x 8, outside the 8-wide map.
    /// </summary>
    [Theory]
    [InlineData(6, 3)]
    [InlineData(8, 2)]
    [InlineData(8, 8)]
    public void ParseRefusesOtherGeometryAndBadEndpoints(int frameCount, int secondX)
        => Assert.Throws<InvalidDataException>(() => TransitionLayout.Parse(Catalog(frameCount, secondX)));

    /// <summary>
    /// Each row changes exactly one of id, width, height or checksum from the catalog's 5, 8, 8 and
    /// 9.
    /// </summary>
    [Theory]
    [InlineData(6, 8, 8, 9)]
    [InlineData(5, 9, 8, 9)]
    [InlineData(5, 8, 9, 9)]
    [InlineData(5, 8, 8, 10)]
    public void ForMapIsNullOnAnyMismatch(int id, int width, int height, int checksum)
        => Assert.Null(TransitionLayout.Parse(Catalog()).ForMap(id, width, height, (ushort)checksum));
}

[Collection("Graphics")]
public sealed class TransitionRendererTests(GameFixture fixture)
{
    [Fact]
    public void ShippedMapDrawsThemedPortalsAndGatesServerNodes()
    {
        // The null-forgiving operator relies on a catalog entry for map 1 at 32x32 with checksum
        // 4660; checksum 4661 gives null in the last test.
        using var renderer = TransitionRenderer.Create(1, 32, 32, 4660)!;
        var camera = new Camera(640, 480) { Position = new Vector2(0, -100), Zoom = .25f };

        renderer.UpdateVisibility(camera);
        // With no server state set yet, no endpoint that needs server visibility is listed.
        Assert.DoesNotContain(renderer.VisibleEndpoints, endpoint => endpoint.ServerVisibility);
        Assert.Equal(5, renderer.VisibleEndpoints.Count);
        // Six style and theme pairs, each unlocked and locked.
        Assert.Equal(12, renderer.TextureUploads);

        // Opening relay-9 makes one more endpoint visible, taking the count from 5 to 6.
        renderer.SetServerState(new Dictionary<string, bool> { ["relay-9"] = true });
        renderer.UpdateVisibility(camera);
        Assert.Equal(6, renderer.VisibleEndpoints.Count);

        // Draws only the ground layer at tick 0; the pixel buffer is indexed as 640 wide.
        var pixels = fixture.Render(batch => renderer.DrawGround(batch, camera, 0));
        Color At(string id)
        {
            // The 64x64 frame is 16x16 at this zoom: read its middle.
            var screen = camera.WorldToScreen(renderer.VisibleEndpoints.Single(endpoint => endpoint.Id == id).Position(32)) + new Vector2(8, 8);
            return pixels[(int)screen.Y * 640 + (int)screen.X];
        }

        Assert.Equal(new Color(0x5E, 0xD5, 0xC6), At("dock-transfer")); // civic keeps the source palette
        Assert.Equal(new Color(0xE5, 0xA4, 0x3F), At("shuttle-boarding")); // industrial
        Assert.Equal(new Color(0xDF, 0x90, 0x41), At("relay-beam")); // habitat, its node open
        Assert.Equal(new Color(0xAE, 0x74, 0x2C), At("medbay-airlock")); // controlled: the locked palette
        Assert.Equal(Color.Transparent, At("cargo-door")); // doorways draw with the raised layer, not the ground

        // Updating after disposal does not throw and leaves the visible list empty.
        renderer.Dispose();
        renderer.UpdateVisibility(camera);
        Assert.Empty(renderer.VisibleEndpoints);
    }

    [Fact]
    public void MapWithoutCatalogEntryHasNoRenderer()
        => Assert.Null(TransitionRenderer.Create(1, 32, 32, 4661));
}
