using Chaos.Client;

namespace Chaos.Client.Tests;

/// <summary>
///     The program's own game, run for one frame, so that every GPU test shares its GraphicsDevice.
/// </summary>
public sealed class GameFixture : IDisposable
{
    public GameFixture() => Game.RunOneFrame();

    public ChaosGame Game { get; } = new();

    public void Dispose() => Game.Dispose();
}

[CollectionDefinition("Graphics")]
public sealed class GraphicsCollection : ICollectionFixture<GameFixture>;
