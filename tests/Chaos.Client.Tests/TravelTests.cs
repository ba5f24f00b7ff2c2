/*
 * Tests travel access checks, destination visibility and the binary scene wire format. Check and
 * Visible wrap TravelPolicy with fixed lookups: counters from a dictionary, an item count of 1
 * only for badge, a tag value of crew only for faction, and level 10. The wire tests round-trip a
 * scene with one node and one route, and expect null for a changed version byte, a truncated
 * buffer or a node outside the scene's width.
 */
using Chaos.DarkAges.Travel;

namespace Chaos.Client.Tests;

public sealed class TravelTests
{
    /// <summary>
    /// With this discovered key present, the discovered mode shows dock, while far with all
    /// counters at zero stays hidden.
    /// </summary>
    private static readonly Dictionary<string, int> Counters = new() { ["clearance"] = 2, ["quavivex:discovered:orbit:dock"] = 1 };

    /// <summary>
    /// Level defaults to 10, so the level rows test the bounds 5 to 10, which pass, and 5 to 9,
    /// which fail.
    /// </summary>
    private static TravelAccess Check(TravelRequirement requirement, int level = 10)
        => TravelPolicy.Check([requirement], key => Counters.GetValueOrDefault(key), key => key == "badge" ? 1 : 0, key => key == "faction" ? "crew" : "", level);

    private static bool Visible(string visibility, TravelRequirement requirement)
        => TravelPolicy.Visible(new TravelDestination { Id = "dock", Visibility = visibility, VisibilityRequirements = [requirement] }, "orbit",
            key => Counters.GetValueOrDefault(key), _ => 0, _ => "", 10);

    [Fact]
    public void PolicyChecksEachRequirementKind()
    {
        Assert.True(Check(new TravelRequirement { Key = "clearance", Minimum = 2 }).Allowed);
        // A failing requirement returns its Reason in the access result, compared here as a value.
        Assert.Equal(new TravelAccess(false, "No clearance."), Check(new TravelRequirement { Key = "clearance", Minimum = 3, Reason = "No clearance." }));
        // Maximum is checked on its own too: clearance 2 exceeds 1.
        Assert.False(Check(new TravelRequirement { Key = "clearance", Maximum = 1 }).Allowed);
        Assert.True(Check(new TravelRequirement { Kind = "item", Key = "badge" }).Allowed);
        Assert.False(Check(new TravelRequirement { Kind = "item", Key = "pass" }).Allowed);
        Assert.True(Check(new TravelRequirement { Kind = "tag", Key = "faction", Value = "crew" }).Allowed);
        Assert.False(Check(new TravelRequirement { Kind = "tag", Key = "faction", Value = "pirate" }).Allowed);
        Assert.True(Check(new TravelRequirement { Kind = "level", Minimum = 5, Maximum = 10 }).Allowed);
        Assert.False(Check(new TravelRequirement { Kind = "level", Minimum = 5, Maximum = 9 }).Allowed);
        // An unrecognised kind denies access instead of being skipped.
        Assert.False(Check(new TravelRequirement { Kind = "unknown" }).Allowed);
    }

    [Fact]
    public void PolicyShowsEachVisibilityMode()
    {
        var unmet = new TravelRequirement { Key = "clearance", Minimum = 5 };
        Assert.True(Visible("always", unmet));
        Assert.True(Visible("discovered", unmet));
        Assert.False(Visible("requirements", unmet));
        // The with copy lowers Minimum to 1, which clearance 2 meets.
        Assert.True(Visible("requirements", unmet with { Minimum = 1 }));
        Assert.False(Visible("hidden", unmet));
        Assert.False(TravelPolicy.Visible(new TravelDestination { Id = "far", Visibility = "discovered" }, "orbit", _ => 0, _ => 0, _ => "", 10));
    }

    /// <summary>
    /// nodeX defaults to 1, inside the 8-wide scene; a value of 8 falls outside it, and the decoder
    /// refuses that scene.
    /// </summary>
    private static TravelScene Scene(int nodeX = 1)
        => new()
        {
            LayerId = "orbit", Name = "Relay Nine orbit", Region = "sector-9", Kind = "regional", MapId = 1, Width = 8, Height = 8,
            Destinations = [new TravelSceneNode("dock", "Dock", nodeX, 2, "station", "beacon", true, "")],
            Routes = [new TravelSceneRoute("lane", [[1, 2], [3, 4]], true, false)]
        };

    [Fact]
    public void WireCarriesASceneThrough()
    {
        var bytes = TravelWire.Encode(Scene());
        var scene = TravelWire.Decode(bytes)!;

        Assert.Equal(TravelWire.Version, bytes[0]);
        // Destinations and Routes are copied from the decoded scene because record equality
        // compares collection properties by reference; the next two lines compare their contents.
        Assert.Equal(Scene() with { Destinations = scene.Destinations, Routes = scene.Routes }, scene);
        Assert.Equal(Scene().Destinations, scene.Destinations);
        Assert.Equal([[1, 2], [3, 4]], scene.Routes.Single().Path);
    }

    [Fact]
    public void WireRefusesAWrongVersionAShortBufferAndAnInvalidNode()
    {
        var bytes = TravelWire.Encode(Scene());

        // Replaces the leading version byte with 2 and keeps the rest.
        Assert.Null(TravelWire.Decode([2, .. bytes[1..]]));
        // Drops the last byte, so the buffer ends early.
        Assert.Null(TravelWire.Decode(bytes[..^1]));
        Assert.Null(TravelWire.Decode(TravelWire.Encode(Scene(nodeX: 8))));
    }
}
