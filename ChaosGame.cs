using Chaos.Client.Data;
using Chaos.Client.Rendering;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Chaos.Client;

/// <summary>
///     The client's window, showing the station title screen.
/// </summary>
public sealed class ChaosGame : Game
{
    /// <summary>
    ///     A seating pack in this folder beside the program is installed at start.
    /// </summary>
    public static readonly string SeatingFolder = Path.Combine(AppContext.BaseDirectory, "Data", "Seating");

    private SpriteBatch? batch;

    public ChaosGame()
    {
        _ = new GraphicsDeviceManager(this) { PreferredBackBufferWidth = 640, PreferredBackBufferHeight = 480 };
    }

    /// <summary>
    ///     The title screen's controls, in layout order, at their rects' top-left.
    /// </summary>
    public List<(Vector2 Position, Texture2D Texture)> Controls { get; } = [];

    protected override void LoadContent()
    {
        TextureConverter.Device = GraphicsDevice;

        if (Directory.Exists(SeatingFolder))
            SeatingAssets.Installed = SeatingAssets.Load(SeatingFolder);

        batch = new SpriteBatch(GraphicsDevice);

        foreach (var prefab in DataContext.UserControls.Get("_nstart"))
        {
            using var image = QuaviVexSkin.Render("_nstart", prefab, 0);

            if (image is null)
                continue;

            var rect = prefab.Control.Rect!.Value;
            Controls.Add((new Vector2(rect.Left, rect.Top),
                TextureConverter.ToDetailedTexture(image, image.Width / StationChrome.Density, image.Height / StationChrome.Density)));
        }
    }

    protected override void Draw(GameTime gameTime)
    {
        GraphicsDevice.Clear(Color.Black);
        batch!.Begin();

        foreach (var (position, texture) in Controls)
            batch.Draw(texture, position, Color.White);

        batch.End();
        base.Draw(gameTime);
    }
}
