using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

// Tests share statics (the device, the control folder, the installed seating pack): one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Chaos.Client.Tests;

/// <summary>
///     The program's own game, run for one frame, so that every GPU test shares its GraphicsDevice.
/// </summary>
public sealed class GameFixture : IDisposable
{
    public GameFixture() => Game.RunOneFrame();

    public ChaosGame Game { get; } = new();

    /// <summary>
    ///     Draws into a transparent 640x480 target with point sampling and reads its pixels back.
    /// </summary>
    public Color[] Render(Action<SpriteBatch> draw)
    {
        var device = Game.GraphicsDevice;
        using var target = new RenderTarget2D(device, 640, 480);
        using var batch = new SpriteBatch(device);
        device.SetRenderTarget(target);
        device.Clear(Color.Transparent);
        batch.Begin(samplerState: SamplerState.PointClamp);
        draw(batch);
        batch.End();
        device.SetRenderTarget(null);

        var pixels = new Color[640 * 480];
        target.GetData(pixels);

        return pixels;
    }

    public void Dispose() => Game.Dispose();
}

[CollectionDefinition("Graphics")]
public sealed class GraphicsCollection : ICollectionFixture<GameFixture>;
