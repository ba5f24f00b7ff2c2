/*
 * Paints a chamfered metal plate with a recessed glass face, an edge light, a line texture and
 * small accents, always at Density times the requested pixel size so the caller can scale the
 * result down. RenderPanel and RenderButton create a transparent surface, scale the canvas by
 * Density so every drawing call works in unscaled units, and pass the full rect to DrawPanel;
 * RenderButton then centres a label on top. Reskin recolours a bitmap pixel by pixel and can paint
 * DrawPanel's outer band over it. The state argument changes only a few colours: 1 brightens the
 * recessed face and the edge light, and RenderButton greys its label for 2.
 */
using System;
using SkiaSharp;

namespace Chaos.Client.Rendering;

/// <summary>
/// "QUAVIVEX" station chrome drawn to a 3x hi-res SKSurface with antialiasing:
/// angled dark-steel plates, a cyan channel-light bead, inset glass readout, corner
/// rivets and an amber status slug. Returns a crisp image that the
/// game then draws scaled down to UI size (and to any HD size after that).
/// </summary>
public static class StationChrome
{
    /// <summary>
    /// Ratio of surface pixels to logical units: a 40x20 panel renders to a 120x60 surface.
    /// StationPopupSkin uses the same factor for its own surfaces.
    /// </summary>
    public const int Density = 3;

    // —— palette ——
    public static readonly SKColor Deck = new(7, 17, 28);   // #07111c
    public static readonly SKColor Cyan = new(32, 217, 255);  // #20d9ff
    public static readonly SKColor Amber = new(255, 170, 50);  // #ffaa32
    public static readonly SKColor Ice = new(194, 239, 255); // #c2efff

    public static SKImage RenderPanel(int width, int height, int state = 0)
    {
        using var surface = SKSurface.Create(new SKImageInfo(width * Density, height * Density));
        var canvas = surface.Canvas;
        canvas.Clear(SKColors.Transparent);
        // Must come before any drawing; without it the plate would fill only the top-left third of
        // the surface.
        canvas.Scale(Density);
        DrawPanel(canvas, new SKRect(0, 0, width, height), state);
        return surface.Snapshot();
    }

    /// <summary>Paint the carrier plate into an existing canvas.</summary>
    public static void DrawPanel(SKCanvas canvas, SKRect rect, int state = 0)
    {
        // Empty or inverted rects draw nothing, which also keeps the corner cut below from
        // reaching zero or going negative.
        if (rect.Width <= 0 || rect.Height <= 0) return;
        using var paint = new SKPaint { IsAntialias = true };
        // The corner cut is a quarter of the shorter side, capped at 5: a 40x20 plate gets 5 and a
        // 12x8 plate gets 2.
        float c = Math.Min(5f, Math.Min(rect.Width, rect.Height) / 4f);

        using var panel = Chamfer(rect, c);
        // A vertical four-stop gradient: bright at the top edge, dark through the body and lighter
        // again at the very bottom, so the plate reads as bevelled.
        using (var g = SKShader.CreateLinearGradient(new SKPoint(rect.Left, rect.Top), new SKPoint(rect.Left, rect.Bottom),
                   new[] { new SKColor(119, 142, 155), new SKColor(42, 59, 73), new SKColor(18, 31, 43), new SKColor(87, 107, 121) },
                   new float[] { 0f, .15f, .8f, 1f }, SKShaderTileMode.Clamp))
        {
            paint.Shader = g;
            canvas.DrawPath(panel, paint);
            // The shader is cleared so that the stroke below uses the flat colour.
            paint.Shader = null;
        }

        // Raised outer bevel kept muted so edge controls do not read as electric.
        paint.Style = SKPaintStyle.Stroke;
        paint.StrokeWidth = .7f;
        paint.Color = new SKColor(157, 183, 198);
        canvas.DrawPath(panel, paint);

        var inner = rect;
        // The inset is at most 3 and never more than the corner cut, so with c=2 the face sits 2
        // units inside the outline.
        inner.Inflate(-Math.Min(3f, c), -Math.Min(3f, c));
        // The inner cut is one unit smaller than the outer one but at least 1, so the face keeps
        // cut corners on tiny plates.
        using var recessed = Chamfer(inner, Math.Max(1f, c - 1f));

        paint.Style = SKPaintStyle.Fill;
        using (var ig = SKShader.CreateLinearGradient(new SKPoint(0, inner.Top), new SKPoint(0, inner.Bottom),
                   new[] { state == 1 ? new SKColor(21, 57, 76) : new SKColor(14, 30, 45), StationChrome.Deck }, null, SKShaderTileMode.Clamp))
        {
            paint.Shader = ig;
            canvas.DrawPath(recessed, paint);
            paint.Shader = null;
        }

        // Cyan channel-light bead along the recessed edge.
        paint.Style = SKPaintStyle.Stroke;
        paint.StrokeWidth = .65f;
        paint.Color = state == 1 ? StationChrome.Cyan : new SKColor(42, 88, 113);
        canvas.DrawPath(recessed, paint);

        // Glass texture clipped inside.
        canvas.Save();
        // The clip keeps both line textures inside the recessed face.
        canvas.ClipPath(recessed, antialias: false);
        paint.Color = new SKColor(63, 91, 108, 28);
        paint.StrokeWidth = .25f;
        // Each line runs one inner height across for one height down, a 45-degree slope. Starting
        // a full height left of the face lets the lines that enter from the left edge cover the
        // lower-left area too. Lines are spaced 4 units apart.
        for (float x = inner.Left - inner.Height; x < inner.Right; x += 4) canvas.DrawLine(x, inner.Top, x + inner.Height, inner.Bottom, paint);
        paint.Color = new SKColor(0, 4, 12, 70);
        for (float y = inner.Top + 2; y < inner.Bottom; y += 4) canvas.DrawLine(inner.Left, y, inner.Right, y, paint);
        canvas.Restore();

        // Rivets and accent strips appear only on plates wider than 26 and taller than 14; smaller
        // controls get just the plate, the face and the texture.
        if (rect.Width > 26 && rect.Height > 14)
        {
            // Rivets: dark well + top-left highlight.
            SKPoint[] rivets = { new(rect.Left + 2, rect.Top + 2), new(rect.Right - 2, rect.Top + 2), new(rect.Left + 2, rect.Bottom - 2), new(rect.Right - 2, rect.Bottom - 2) };
            // Each rivet sits 2 units in from a corner: a dark well of radius 1.25, a highlight
            // offset up and left, and a thin dark bar drawn across it as a slot.
            foreach (var v in rivets) { paint.Style = SKPaintStyle.Fill; paint.Color = new SKColor(2, 9, 15); canvas.DrawCircle(v, 1.25f, paint); paint.Color = new SKColor(155, 181, 192); canvas.DrawCircle(v.X - .2f, v.Y - .2f, .65f, paint); paint.Color = new SKColor(5, 15, 23); canvas.DrawRect(v.X - .6f, v.Y - .15f, 1.2f, .3f, paint); }
            // Status slug (top-left) and bumper strip (bottom-right).
            paint.Style = SKPaintStyle.Fill;
            paint.Color = StationChrome.Cyan;
            // The slug is 0.8 high and a third of the width, capped at 32, so a 60-wide plate gets
            // a 20-unit slug.
            canvas.DrawRect(rect.Left + 6, rect.Top + 1, Math.Min(rect.Width / 3f, 32f), .8f, paint);
            paint.Color = StationChrome.Amber;
            canvas.DrawRect(rect.Right - 12, rect.Bottom - 2, 6, 1, paint);
            // Only plates taller than 45 get side strips centred on MidY: a 20-unit dark well with
            // a 16-unit cyan core on the left and a 10-unit amber bar on the right.
            if (rect.Height > 45)
            {
                paint.Color = new SKColor(0, 5, 12);
                canvas.DrawRect(rect.Left + 1, rect.MidY - 10, 1.7f, 20, paint);
                paint.Color = StationChrome.Cyan;
                canvas.DrawRect(rect.Left + 1.4f, rect.MidY - 8, .7f, 16, paint);
                paint.Color = StationChrome.Amber;
                canvas.DrawRect(rect.Right - 2, rect.MidY - 5, .8f, 10, paint);
            }
        }
    }

    /// <summary>
    /// Builds a closed eight-sided outline, the rect with each corner cut back by c along both
    /// edges, going clockwise from the top-left. The caller disposes the path.
    /// </summary>
    static SKPath Chamfer(SKRect r, float c)
    {
        var p = new SKPath();
        p.MoveTo(r.Left + c, r.Top);
        p.LineTo(r.Right - c, r.Top);
        p.LineTo(r.Right, r.Top + c);
        p.LineTo(r.Right, r.Bottom - c);
        p.LineTo(r.Right - c, r.Bottom);
        p.LineTo(r.Left + c, r.Bottom);
        p.LineTo(r.Left, r.Bottom - c);
        p.LineTo(r.Left, r.Top + c);
        p.Close();
        return p;
    }

    /// <summary>Re-skin a legacy bitmap into QUAVIVEX cooled steel and re-draw
    /// the plate border around it. Warm and grey pixels are cooled to dark slate;
    /// blue-teal hues are kept as they are.</summary>
    public static SKImage Reskin(SKImage original, bool frame, int state = 0)
    {
        using var bmp = SKBitmap.FromImage(original);
        var px = bmp.Pixels;
        for (int i = 0; i < px.Length; i++)
        {
            var c = px[i];
            // Fully transparent pixels are left as they are.
            if (c.Alpha == 0) continue;
            // Weighted brightness from 0 to 255; a grey of (128,128,128) gives 128.
            int l = (int)(c.Red * .3 + c.Green * .55 + c.Blue * .15);
            // Recolours warm pixels (red more than 10% above blue) and near-neutral ones (red and
            // blue within 30); all other pixels keep their colour. Grey 128 becomes (49,96,130)
            // after the byte casts truncate, while (0,100,200) fails both tests and is kept.
            if (c.Red > c.Blue * 1.1 || Math.Abs(c.Red - c.Blue) < 30)
                px[i] = new SKColor(
                    (byte)Math.Clamp(l * .39, 0, 255),
                    (byte)Math.Clamp(l * .69 + 8, 0, 255),
                    (byte)Math.Clamp(l * .9 + 15, 0, 255),
                    c.Alpha);
        }
        bmp.Pixels = px;

        using var surface = SKSurface.Create(new SKImageInfo(original.Width * Density, original.Height * Density));
        var canvas = surface.Canvas;
        canvas.Clear(SKColors.Transparent);
        canvas.Scale(Density);
        using var paint = new SKPaint { IsAntialias = false };
        using var img = SKImage.FromBitmap(bmp);
        // The bitmap is drawn at its original size under the Density scale, so it is enlarged to
        // fill the surface, with antialiasing off.
        canvas.DrawImage(img, 0, 0, paint);
        // The border is only drawn when asked for and when the image is larger than 30 in both
        // dimensions.
        if (frame && original.Width > 30 && original.Height > 30)
        {
            canvas.Save();
            // The difference clip removes everything more than 5 units inside the edges. DrawPanel
            // therefore paints only a 5-unit outer band, and the recoloured image stays visible in
            // the middle.
            canvas.ClipRect(new SKRect(5, 5, original.Width - 5, original.Height - 5), SKClipOperation.Difference);
            DrawPanel(canvas, new SKRect(0, 0, original.Width, original.Height), state);
            canvas.Restore();
        }
        return surface.Snapshot();
    }

    public static SKImage RenderButton(int width, int height, string label, int state)
    {
        using var surface = SKSurface.Create(new SKImageInfo(width * Density, height * Density));
        var canvas = surface.Canvas;
        canvas.Clear(SKColors.Transparent);
        canvas.Scale(Density);
        DrawPanel(canvas, new SKRect(0, 0, width, height), state);
        // The font size is 55% of the height, capped at 10, so a 14-high button gets 7.7.
        using var font = new SKFont(StationFonts.Display, Math.Min(10f, height * .55f), 1f, 0f) { Edging = SKFontEdging.Antialias, Subpixel = true, Embolden = true };
        using var ink = new SKPaint { Color = state == 2 ? new SKColor(95, 122, 135) : StationChrome.Cyan, IsAntialias = true };
        float w = font.MeasureText(label, null);
        // Labels wider than the button minus 4-unit margins on each side are shrunk in proportion,
        // never below half size. For example, 48-wide text on a 40-wide button is scaled by 32/48.
        if (w > width - 8) font.Size *= Math.Max(.5f, (width - 8) / w);
        // Ascent is negative, so subtracting half of it moves the baseline down by half the
        // ascender height and centres the capitals vertically. The 0.6 raises the baseline
        // slightly.
        canvas.DrawText(label, width / 2f, height / 2f - font.Metrics.Ascent / 2 - .6f, SKTextAlign.Center, font, ink);
        return surface.Snapshot();
    }
}
