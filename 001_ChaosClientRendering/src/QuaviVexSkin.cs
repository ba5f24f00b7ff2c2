/*
 * Draws a replacement image for one state of a control prefab onto an offscreen bitmap, in a dark
 * panel-and-cyan palette with station-themed labels. Sets outside the station list go to
 * StationPopupSkin.Render. The rest choose a drawing branch first by set name and then by control
 * name. The bitmap is sized by StationChrome.Density and the canvas is scaled by the same factor,
 * so every coordinate below is in the control's logical units. The local helpers Fill, Panel and
 * Text share one paint and one font, and each call resets the color, typeface and size it uses
 * before drawing.
 */
using SkiaSharp;
using Chaos.Client.Data.Models;

namespace Chaos.Client.Rendering;

/// <summary>
/// Assembles labeled replacement prefabs from original controls and redraws their
/// managed controls into the soft-science station palette.
/// </summary>
internal static class QuaviVexSkin
{
    private static readonly SKColor Deck = new(13, 24, 34);
    private static readonly SKColor Panel = new(24, 41, 54);
    private static readonly SKColor Edge = new(62, 87, 101);
    private static readonly SKColor Cyan = new(32, 217, 255);
    private static readonly SKColor Text = new(204, 226, 231);

    /// <summary>
    /// state indexes prefab.Images, so it must be a valid index there. Branches treat state 0 as
    /// the resting look and any other value as the highlighted look. Returns null only for the
    /// create screen's HairColor control.
    /// </summary>
    public static SKImage? Render(string set, ControlPrefab prefab, int state)
    {
        var isStation = set is "_nbk_s" or "_nbk_l" or "_nstart" or "_nlogin" or "_ncreate" or "_npw" or "_nagree";
        if (!isStation) return StationPopupSkin.Render(set, prefab, state);

        var original = prefab.Images[state];
        // Start-screen buttons are redrawn at a fixed 140x44 logical size whatever their original
        // image size; the Noname backdrop and the LOGO keep their original dimensions.
        var startButton = set == "_nstart" && prefab.Control.Name is not ("Noname" or "LOGO");
        var width = startButton ? 140 : original.Width;
        var height = startButton ? 44 : original.Height;
        // Pixel size is the logical size times Density. With a Density of 2, a 140x44 button
        // becomes a 280x88 bitmap, and the Scale call below maps logical drawing onto it.
        using var image = new SKBitmap(width * StationChrome.Density, height * StationChrome.Density, SKColorType.Rgba8888, SKAlphaType.Premul);
        using var canvas = new SKCanvas(image);
        canvas.Clear(SKColors.Transparent);
        canvas.Scale(StationChrome.Density);
        var name = prefab.Control.Name;
        // HairColor yields no image at all; the bitmap and canvas created above are still released
        // by their using declarations.
        if (set == "_ncreate" && name == "HairColor") return null;
        // This one paint is shared by the helpers and by the direct draws, so its Color must be
        // set before each use.
        using var fill = new SKPaint { IsAntialias = true, Color = QuaviVexSkin.Panel };
        using var stroke = new SKPaint { IsAntialias = true, Color = Edge, Style = SKPaintStyle.Stroke, StrokeWidth = 1 };
        using var font = new SKFont(StationFonts.Display, 9, 1, 0) { Edging = SKFontEdging.SubpixelAntialias, Subpixel = true, Embolden = true };

        if (set == "_nstart")
        {
            if (name == "Noname")
            {
                OrbitalBackdrop.Draw(canvas, new(0, 0, width, height));
                canvas.Save();
                // The inset clip keeps a 7-unit margin where the chrome is not drawn, leaving the
                // backdrop visible around the panel.
                canvas.ClipRect(new(7, 7, width - 7, height - 7));
                StationChrome.DrawPanel(canvas, new(0, 0, width, height), 0);
                canvas.Restore();
                // Scatters 110 single-unit dots at wrapped positions. For i = 1 the dot lands at x
                // = 156 % width and y = 90 % height, and every fifth dot is cyan.
                for (var i = 0; i < 110; i++)
                {
                    fill.Color = i % 5 == 0 ? Cyan : Edge;
                    canvas.DrawRect((i * 137 + 19) % width, (i * 79 + 11) % height, 1, 1, fill);
                }
                stroke.Color = Edge;
                // The rings and crosshair use fixed coordinates centred on (320, 215), not values
                // derived from width and height.
                canvas.DrawCircle(320, 215, 155, stroke);
                canvas.DrawCircle(320, 215, 145, stroke);
                canvas.DrawLine(320, 36, 320, 396, stroke);
                canvas.DrawLine(143, 215, 497, 215, stroke);
                // Header and footer bars are filled before the text so the captions sit on top of
                // them.
                Fill(0, 0, width, 32, QuaviVexSkin.Panel); Fill(0, height - 38, width, 38, QuaviVexSkin.Panel);
                Text("RELAY NINE / CIVILIAN TRANSFER NETWORK", 18, 20, 10);
                Text("RECOVER THE SIGNAL. BRING YOUR CREW HOME.", 320, 421, 11, SKTextAlign.Center, Cyan);
                Text("SECTOR 09     /     CREW ACCESS TERMINAL", 18, height - 15);
            }
            else if (name == "LOGO")
            {
                stroke.Color = Cyan;
                canvas.DrawArc(new(45, 8, width - 45, 160), 190, 150, false, stroke);
                // The dark copies are drawn one unit right and two units down before the cyan
                // copies, so they show as a drop shadow behind the title.
                Text("SPACE", width / 2f + 1, 73, 46, SKTextAlign.Center, new SKColor(2, 55, 100));
                Text("AGES", width / 2f + 1, 119, 46, SKTextAlign.Center, new SKColor(2, 55, 100));
                Text("SPACE", width / 2f, 71, 46, SKTextAlign.Center, Cyan);
                Text("AGES", width / 2f, 117, 46, SKTextAlign.Center, Cyan);
                fill.Color = Cyan;
                canvas.DrawRect(57, 133, width - 114, 2, fill);
                Text("RELAY NINE", width / 2f, 154, 12, SKTextAlign.Center, Cyan);
            }
            else
            {
                Fill(0, 0, width, height, state == 0 ? QuaviVexSkin.Panel : new SKColor(36, 71, 82));
                // Names with no mapping fall back to the control name in upper case.
                var label = name switch { "Create" => "NEW CREW", "Continue" => "CONNECT", "Password" => "ACCESS KEY", "Credit" => "CREDITS", "Homepage" => "FIELD GUIDE", "Exit" => "EXIT", _ => name.ToUpperInvariant() };
                Text(label, width / 2f, height / 2f + 4, 12, SKTextAlign.Center, state == 0 ? Cyan : QuaviVexSkin.Text);
            }
        }
        else if (set == "_ncreate")
        {
            if (name == "Noname")
            {
                OrbitalBackdrop.Draw(canvas, new(0, 0, width, height));
                Panel(14, 94, 145, 289); Panel(458, 94, 169, 289); Panel(0, 0, width, 58);
                Text("NEW CREW / RELAY NINE", 24, 35, 20, color: Cyan);
                Text("REGISTER YOUR TRANSFER", 24, 120, 10); Text("CREW ID", 23, 165); Panel(22, 176, 116, 18);
                Text("ACCESS KEY", 23, 223); Panel(22, 234, 116, 18);
                Text("CONFIRM KEY", 23, 281); Panel(22, 292, 116, 18);
                Text("Your ID appears to crew.", 23, 335, 8); Text("Keep your access key private.", 23, 351, 8);
                Panel(195, 94, 244, 289);
                Text("CREW ARMOR / BODY", 317, 117, 11, SKTextAlign.Center, Cyan);
                Text("HAIR STYLE", 317, 285, 9, SKTextAlign.Center); Text("HAIR COLOR", 317, 346, 9, SKTextAlign.Center);
                Text("Turn preview with < and >", 317, 361, 8, SKTextAlign.Center);
                Text("ARRIVAL BRIEF", 470, 126, 12, color: Cyan);
                Text("The station went quiet.", 470, 153); Text("Its service drones", 470, 173); Text("no longer answer us.", 470, 189);
                Text("Find R-9 Logistics.", 470, 224); Text("Restore the signal.", 470, 244); Text("Return with your crew.", 470, 264);
                Text("QUAVIVEX / CREW REGISTRATION", 24, 446, 10, color: Cyan);
            }
            else
            {
                Fill(0, 0, width, height, state == 0 ? QuaviVexSkin.Panel : new SKColor(36, 71, 82));
                // Unmapped names get an empty label, so only the background fill shows.
                var label = name switch { "OK" => "ENLIST", "Cancel" => "CANCEL", "Male" => "M", "Female" => "F", "AngleLeft" or "HairLeft" => "<", "AngleRight" or "HairRight" => ">", _ => "" };
                // The colors are the reverse of the start buttons: plain text at rest and cyan
                // when highlighted.
                Text(label, width / 2f, height / 2f + 4, 11, SKTextAlign.Center, state == 0 ? QuaviVexSkin.Text : Cyan);
            }
        }
        else if (set == "_nagree")
        {
            Fill(0, 0, width, height, Deck);
            if (name == "Noname") { Fill(1, 1, width - 2, 28, QuaviVexSkin.Panel); Text("RELAY NINE / TRANSFER BULLETIN", 14, 19, 11, color: Cyan); Panel(12, 35, width - 24, 307); }
            else Text(name == "OK" ? "CONTINUE" : "CANCEL", width / 2f, height / 2f + 3, 9, SKTextAlign.Center, state == 0 ? QuaviVexSkin.Text : Cyan);
        }
        else if (set == "_npw")
        {
            Fill(0, 0, width, height, Deck); Fill(1, 1, width - 2, 28, QuaviVexSkin.Panel); Text("CHANGE ACCESS KEY", width / 2f, 19, 10, SKTextAlign.Center, Cyan);
            // Each tuple holds a caption and the top y of its row. The caption baseline sits 11
            // units lower and the input panel starts 1 unit higher, so CREW ID puts its text at y
            // 48 and its panel across y 36 to 54.
            foreach (var row in new[] { ("CREW ID", 37), ("OLD KEY", 61), ("NEW KEY", 85), ("CONFIRM", 109) }) { Text(row.Item1, 16, row.Item2 + 11, 9); Panel(90, row.Item2 - 1, 92, 18); }
            Panel(31, 130, 62, 20); Panel(117, 130, 62, 20); Text("UPDATE", 62, 144, 9, SKTextAlign.Center); Text("CANCEL", 148, 144, 9, SKTextAlign.Center);
        }
        else if (set == "_nlogin")
        {
            Fill(0, 0, width, height, Deck); Fill(1, 1, width - 2, 28, QuaviVexSkin.Panel); Text("CREW AUTHENTICATION", width / 2f, 19, 10, SKTextAlign.Center, Cyan);
            Text("CREW ID", 65, 49); Panel(64, 56, 90, 18); Text("ACCESS KEY", 65, 91); Panel(64, 98, 90, 18);
            Panel(28, 130, 62, 20); Panel(116, 130, 62, 20); Text("CONNECT", 59, 144, 9, SKTextAlign.Center); Text("CANCEL", 147, 144, 9, SKTextAlign.Center);
        }
        else if (name == "Noname")
        {
            // split is the y where the lower deck strip begins: 407 for the large layout, 311
            // otherwise. Deck fills everything below it and a 21-unit column at x 619 above it.
            var large = set == "_nbk_l"; var split = large ? 407 : 311;
            Fill(0, split, width, height - split, Deck); Fill(619, 0, 21, split, Deck);
            // Chrome is clipped 4 units in, then the border is stroked at half-unit offsets so the
            // 1-unit line stays inside the edge.
            canvas.Save(); canvas.ClipRect(new(4, 4, width - 4, height - 4)); StationChrome.DrawPanel(canvas, new(0, 0, width, height), 0); canvas.Restore();
            stroke.Color = Cyan; canvas.DrawRect(.5f, .5f, width - 1, height - 1, stroke);
            fill.Color = Cyan; canvas.DrawRect(2, split, 616, 1, fill);
            if (!large)
            {
                Panel(3, 313, 73, 165); Fill(80, 313, 449, 18, Deck); Panel(561, 313, 77, 165);
                Text("I", 20, 343, 8, SKTextAlign.Center); Text("C", 53, 343, 8, SKTextAlign.Center); Text("CREW", 563, 328, 8, color: Cyan); Text("LINK", 563, 451, 8, color: Cyan);
                Text("COORD", 170, 459, 7, color: Cyan); Text("SECTOR", 234, 459, 7, color: Cyan); Text("LOAD", 396, 459, 7, color: Cyan);
            }
            else
            {
                Text("INTEGRITY", 5, 440, 7, color: Cyan); Text("CHARGE", 5, 460, 7, color: Cyan); Text("SECTOR", 545, 436, 7, color: Cyan);
            }
        }
        else if (name.StartsWith("ORB_", StringComparison.Ordinal))
        {
            // Names ending in HP get the red fill and every other orb gets cyan.
            var color = name.EndsWith("HP", StringComparison.Ordinal) ? new SKColor(226, 92, 89) : Cyan;
            Fill(7, 2, width - 14, height - 4, color);
            // Panel-colored bars 2 units tall are drawn every 10 units from y 8, so a height of 40
            // gives bars at 8, 18, 28 and 38.
            fill.Color = QuaviVexSkin.Panel; for (var y = 8; y < height; y += 10) canvas.DrawRect(8, y, width - 16, 2, fill);
        }
        else if (name.Contains("Background", StringComparison.Ordinal) || name == "SystemMessagePane")
        {
            Fill(0, 0, width, height, Deck);
            if (name.Contains("Inventory", StringComparison.Ordinal) || name.Contains("SkillSpell", StringComparison.Ordinal))
                for (var y = height < 60 ? 10 : 6; y + 32 <= height; y += 33) for (var x = 8; x + 32 <= width; x += 36) Panel(x, y, 32, 32);
        }
        else
        {
            Fill(0, 0, width, height, state == 0 ? QuaviVexSkin.Panel : new SKColor(36, 71, 82));
            // Matching happens after ToUpperInvariant, so name case does not matter, and any name
            // without a mapping is labeled with a dash.
            var label = name.ToUpperInvariant() switch { "BTN_INV0" => "INV", "BTN_INV1" => "ACT", "BTN_INV2" => "TEC", "BTN_INV3" => "LOG", "BTN_INV4" => "BIO", "BTN_INV5" => "SYS", "BTN_GROUP" or "CGROUP" or "CGROUP0" => "GR", "BTN_HELP" => "?", "BTN_TOWNMAP" => "M", "BTN_OPTION" or "BTN_SETTING" => "=", "BTN_BULLETIN" => "B", "BTN_USERS" => "U", "BTN_EMOT" => ":)", "CMAIL" => "@", "CSHOT" or "BTN_SCREENSHOT" => "[]", "BTN_LEGEND" => "R", "BTN_EXPAND" => "+", "BTN_CHANGELAYOUT" => "L", "SHOPPINGBAG" => "$", "WEBSHOP" => "W", "PING" => ".", _ => "-" };
            // Buttons narrower than 28 units get the smaller 8-unit text.
            Text(label, width / 2f, height / 2f + 3, width < 28 ? 8 : 9, SKTextAlign.Center, state == 0 ? QuaviVexSkin.Text : Cyan);
        }
        return SKImage.FromBitmap(image);

        // Overwrites the shared paint color, so later direct draws must set their own color.
        void Fill(float x, float y, float w, float h, SKColor color) { fill.Color = color; canvas.DrawRect(x, y, w, h, fill); }
        void Panel(float x, float y, float w, float h) => Fill(x, y, w, h, QuaviVexSkin.Panel);
        void Text(string text, float x, float y, float size = 9, SKTextAlign align = SKTextAlign.Left, SKColor? color = null)
        {
            // Sizes of 10 and above use the Display typeface and smaller sizes use Body. The
            // edging, subpixel and embolden settings from the font's creation carry over to both.
            font.Typeface = size >= 10 ? StationFonts.Display : StationFonts.Body;
            font.Size = size;
            // Text with no explicit color falls back to the standard text color.
            fill.Color = color ?? QuaviVexSkin.Text;
            canvas.DrawText(text, x, y, align, font, fill);
        }
    }
}
