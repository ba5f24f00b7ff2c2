/*
 * Builds a per-map portal renderer from an embedded catalog and draws its endpoints. Create
 * decodes each style's sprite sheet once and recolours it into one GPU texture per theme and lock
 * state. SetServerState then records which server nodes exist and whether each is open,
 * UpdateVisibility filters the endpoints into Visible, and the Draw methods render only that list.
 * Textures, ServerNodes and Visible are shared between these steps, so visibility should be
 * refreshed after server state changes and before drawing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SkiaSharp;

namespace Chaos.Client.Rendering;

/// <summary>Visible map-bound transition portals with deterministic animation.</summary>
public sealed class TransitionRenderer : IDisposable
{
    private static readonly Assembly Assembly = typeof(TransitionRenderer).Assembly;

    /// <summary>
    /// Parsed once on first use and shared by every renderer. A missing resource or parse failure
    /// is cached by Lazy and rethrown on each later access.
    /// </summary>
    private static readonly Lazy<TransitionLayout> Catalog = new(() =>
    {
        using var stream = Assembly.GetManifestResourceStream("QuaviVex.Transitions.catalog.json")
                           ?? throw new InvalidDataException("Missing embedded transition catalog");
        using var reader = new StreamReader(stream);
        return TransitionLayout.Parse(reader.ReadToEnd());
    });

    /// <summary>
    /// Create fills both lock states for every style and theme an entry uses, so the lookup in Draw
    /// always finds a key for any entry.
    /// </summary>
    private readonly Dictionary<(string Style, string Theme, bool Locked), Texture2D> Textures = new();
    private readonly List<TransitionEndpoint> Entries;
    private readonly Dictionary<string, bool> ServerNodes = new(StringComparer.Ordinal);
    private readonly List<TransitionEndpoint> Visible = new();
    private readonly int MapHeight;

    /// <summary>Visible portals from the last visibility pass.</summary>
    public IReadOnlyList<TransitionEndpoint> VisibleEndpoints => Visible;

    /// <summary>Number of texture uploads.</summary>
    public int TextureUploads { get; private set; }

    /// <summary>True after disposal releases retained resources.</summary>
    public bool IsDisposed { get; private set; }

    private TransitionRenderer(List<TransitionEndpoint> entries, int height)
    {
        Entries = entries;
        MapHeight = height;
    }

    /// <summary>
    /// The renderer for a map's catalog endpoints, or null where the catalog has none for that map.
    /// Each style and theme pair that the endpoints use gets an unlocked and a locked texture, made
    /// from the style's sheet with every pixel passed through <see cref="ThemeColor" />.
    /// </summary>
    public static TransitionRenderer? Create(int mapId, int width, int height, ushort checksum)
    {
        var entries = Catalog.Value.ForMap(mapId, width, height, checksum);
        if (entries is null)
        {
            return null;
        }

        var renderer = new TransitionRenderer(entries, height);
        // Grouping by style decodes each sheet once. For example, one style used by two themes
        // gives four textures and four uploads.
        foreach (var style in entries.GroupBy(entry => entry.Style))
        {
            using var stream = Assembly.GetManifestResourceStream($"QuaviVex.Transitions.{style.Key}.png")
                               ?? throw new InvalidDataException($"Missing embedded transition sheet: {style.Key}");
            using var sheet = SKBitmap.Decode(stream);
            // The pixel array is read once and reused for every variant. ConvertAll builds a new
            // array each time, so the sheet's pixels are not altered.
            var pixels = sheet.Pixels;
            foreach (var theme in style.Select(entry => entry.Theme).Distinct())
            {
                foreach (var locked in new[] { false, true })
                {
                    var texture = new Texture2D(TextureConverter.Device, sheet.Width, sheet.Height);
                    texture.SetData(Array.ConvertAll(pixels, pixel => ThemeColor(pixel, theme, locked)));
                    renderer.Textures[(style.Key, theme, locked)] = texture;
                    renderer.TextureUploads++;
                }
            }
        }

        return renderer;
    }

    /// <summary>
    /// Replaces the whole previous state rather than merging into it, and node keys are matched by
    /// ordinal comparison.
    /// </summary>
    public void SetServerState(IReadOnlyDictionary<string, bool> nodes)
    {
        ServerNodes.Clear();
        foreach (var node in nodes)
        {
            ServerNodes[node.Key] = node.Value;
        }
    }

    /// <summary>
    /// A server-visible entry is hidden when its node is absent from the last state, whatever its
    /// value. A node that is present but false still shows the entry, drawn with the locked
    /// texture.
    /// </summary>
    public void UpdateVisibility(Camera camera)
    {
        Visible.Clear();
        if (IsDisposed)
        {
            return;
        }

        foreach (var entry in Entries)
        {
            if (entry.ServerVisibility && !ServerNodes.ContainsKey(entry.NodeId))
            {
                continue;
            }

            if (entry.IsVisible(camera, MapHeight))
            {
                Visible.Add(entry);
            }
        }
    }

    /// <summary>
    /// Doorways are skipped here because the threshold pass draws both of their rows.
    /// </summary>
    public void DrawGround(SpriteBatch batch, Camera camera, int tick)
    {
        foreach (var entry in Visible)
        {
            if (entry.Style != "doorway")
            {
                Draw(batch, camera, entry, tick, 0);
            }
        }
    }

    public void DrawRaisedAtDepth(SpriteBatch batch, Camera camera, int tick, int depth)
    {
        foreach (var entry in Visible)
        {
            if (entry.Depth == depth && entry.Style != "doorway")
            {
                DrawRaised(batch, camera, entry, tick);
            }
        }
    }

    public void DrawThresholdsAtDepth(SpriteBatch batch, Camera camera, int tick, int depth)
    {
        foreach (var entry in Visible)
        {
            if (entry.Depth == depth && entry.Style == "doorway")
            {
                DrawRaised(batch, camera, entry, tick);
            }
        }
    }

    /// <summary>
    /// Sheets hold 64-pixel rows: row 0 is the ground layer and row 64 is the raised layer.
    /// Doorways draw both rows at once; other styles get row 0 from DrawGround.
    /// </summary>
    public void DrawRaised(SpriteBatch batch, Camera camera, TransitionEndpoint entry, int tick)
    {
        if (entry.Style == "doorway")
        {
            Draw(batch, camera, entry, tick, 0);
        }

        Draw(batch, camera, entry, tick, 64);
    }

    private void Draw(SpriteBatch batch, Camera camera, TransitionEndpoint entry, int tick, int sourceY)
    {
        if (IsDisposed)
        {
            return;
        }

        // && binds tighter than ||. A server-visible entry whose node is false, or missing because
        // GetValueOrDefault returns false, is drawn locked.
        var locked = entry.Controlled || entry.ServerVisibility && !ServerNodes.GetValueOrDefault(entry.NodeId);
        // The frame selects the 64-pixel column, so frame 3 reads from x = 192.
        var frame = Catalog.Value.Frame(tick, entry.Phase);
        batch.Draw(
            Textures[(entry.Style, entry.Theme, locked)],
            camera.WorldToScreen(entry.Position(MapHeight)),
            new Rectangle(frame * 64, sourceY, 64, 64),
            Color.White,
            0f,
            Vector2.Zero,
            camera.Zoom,
            SpriteEffects.None,
            0f);
    }

    /// <summary>
    /// Pixels matching one of the five source colours are swapped, by index, for the same slot in
    /// the target palette. The lock state overrides the theme, and an unknown theme keeps the
    /// source colours. For example, 0x5ED5C6 is index 2 and becomes 0x5CC17B under "medical".
    /// </summary>
    private static Color ThemeColor(SKColor source, string theme, bool locked)
    {
        if (source.Alpha == 0)
        {
            return Color.Transparent;
        }

        ReadOnlySpan<uint> sourcePalette = [
            0x1A5F63, 0x2B9291, 0x5ED5C6, 0x96E9D6, 0xD1F7E6
        ];
        // Alpha is ignored here and not carried into the result, so any visible pixel comes out
        // fully opaque.
        var value = ((uint)source.Red << 16) | ((uint)source.Green << 8) | source.Blue;
        var paletteIndex = sourcePalette.IndexOf(value);
        if (paletteIndex < 0)
        {
            return new Color(source.Red, source.Green, source.Blue);
        }

        ReadOnlySpan<uint> targets = locked
            ? [0x50371C, 0x7D5223, 0xAE742C, 0xD5A045, 0xF6D073]
            : theme switch
            {
                "industrial" => [0x61441E, 0xAB702B, 0xE5A43F, 0xF6C664, 0xFFE696],
                "medical" => [0x1C4A30, 0x30804B, 0x5CC17B, 0x92E2AC, 0xD0F5DA],
                "habitat" => [0x663822, 0xAA5B2C, 0xDF9041, 0xFBC067, 0xFFE3A2],
                _ => sourcePalette
            };
        var target = targets[paletteIndex];
        return new Color((byte)(target >> 16), (byte)(target >> 8), (byte)target);
    }

    /// <summary>
    /// Calling this twice does nothing the second time. Afterwards UpdateVisibility and Draw return
    /// early, though SetServerState still refills ServerNodes.
    /// </summary>
    public void Dispose()
    {
        if (IsDisposed)
        {
            return;
        }

        IsDisposed = true;
        foreach (var texture in Textures.Values)
        {
            texture.Dispose();
        }

        Textures.Clear();
        ServerNodes.Clear();
        Visible.Clear();
    }
}
