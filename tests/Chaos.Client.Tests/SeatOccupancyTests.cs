using QuaviVex.Interactions;

namespace Chaos.Client.Tests;

public sealed class SeatOccupancyTests
{
    /// <summary>
    ///     A two-seat sofa on tiles (10,10) and (11,10), its seats in front of it at (10,11) and (11,11).
    /// </summary>
    private static WorldObjectDefinition Sofa(string id = "sofa", int x = 10)
        => new()
        {
            Id = id, Kind = "sofa", X = x, Y = 10, Profile = "sofa", Footprint = [new(x, 10), new(x + 1, 10)],
            Seats =
            [
                new SeatSlot { Id = "left", X = x, Y = 11, Direction = 2, Approaches = [new(x, 12)], Exits = [new(x, 12), new(x - 1, 11)] },
                new SeatSlot { Id = "right", X = x + 1, Y = 11, Direction = 2, Approaches = [new(x + 1, 12)], Exits = [new(x + 1, 12)] }
            ]
        };

    [Fact]
    public void ActorsSitStandAndRelease()
    {
        var seats = new SeatOccupancy([Sofa()]);

        Assert.True(seats.TrySit(1, new(10, 12), "sofa", "left", out var session, out _));
        Assert.Equal(("left", new TilePoint(10, 12)), (session!.Slot.Id, session.Approach));
        Assert.False(seats.TrySit(2, new(10, 12), "sofa", "left", out _, out var reason));
        Assert.Equal("That seat is occupied.", reason);
        Assert.False(seats.TrySit(2, new(11, 14), "sofa", "right", out _, out reason));
        Assert.Equal("Move next to the seat before sitting.", reason);
        Assert.False(seats.TrySit(1, new(11, 12), "sofa", "right", out _, out reason));
        Assert.Equal("You are already sitting.", reason);

        Assert.False(seats.TryStand(1, _ => false, null, out _, out reason));
        Assert.Equal("There is no clear space to stand.", reason);
        Assert.NotNull(seats.Get(1));
        // Direction 3 is the exit to the seat's left, ahead of the approach tile.
        Assert.True(seats.TryStand(1, _ => true, 3, out var exit, out _));
        Assert.Equal(new TilePoint(9, 11), exit);
        Assert.Null(seats.Get(1));

        Assert.True(seats.TrySit(2, new(11, 12), "sofa", "right", out _, out _));
        Assert.Equal(2u, seats.Release(2)!.ActorId);
        Assert.Null(seats.Release(2));
        Assert.True(seats.TrySit(3, new(11, 12), "sofa", "right", out _, out _));
    }

    [Fact]
    public void StandingWithoutPreferenceLeavesByTheApproach()
    {
        var seats = new SeatOccupancy([Sofa()]);
        seats.TrySit(1, new(10, 12), "sofa", "left", out _, out _);

        Assert.True(seats.TryStand(1, _ => true, null, out var exit, out _));
        Assert.Equal(new TilePoint(10, 12), exit);
    }

    public static TheoryData<WorldObjectDefinition[]> Invalid => new()
    {
        new[] { Sofa(), Sofa() },
        new[] { Sofa(), Sofa("other", 11) },
        new[] { Sofa() with { Id = " " } },
        new[] { Sofa() with { X = -1 } },
        new[] { Sofa() with { Seats = [Sofa().Seats[0], Sofa().Seats[0]] } },
        new[] { Sofa() with { Seats = [Sofa().Seats[0] with { Approaches = [] }] } },
        new[] { Sofa() with { Seats = [Sofa().Seats[0] with { Direction = 4 }] } },
        new[] { Sofa() with { Seats = [Sofa().Seats[0] with { OffsetY = 257 }] } },
        new[] { Sofa() with { Seats = [Sofa().Seats[0] with { Pose = "stand" }] } },
        new[] { Sofa() with { Seats = [Sofa().Seats[0] with { X = 11, Y = 10 }] } },
        new[] { Sofa() with { Footprint = [new(11, 10)], Seats = [Sofa().Seats[0] with { Y = 10 }] } },
        new[] { Sofa() with { Actions = new string[InteractionProtocol.MaxActionsPerObject + 1] } },
        new WorldObjectDefinition[] { null! }
    };

    [Theory]
    [MemberData(nameof(Invalid))]
    public void InvalidDefinitionsAreRefused(WorldObjectDefinition[] definitions)
        => Assert.Throws<ArgumentException>(() => new SeatOccupancy(definitions));
}
