/*
 * Replaces a popup control's stock image with generated chrome, chosen by the control set name and
 * the control name. Render checks the button label table first, then non-Normal controls
 * (equipment captions, plain panels or a recolour of the original). Any other control has its
 * whole window rebuilt: a base plate the size of the original image, then a title, frames and
 * captions placed from the set's layout rectangles, then fixed per-set badges and labels. All
 * drawing is in the original image's pixel units on a Density-scaled surface.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;
using Chaos.Client.Data;
using Chaos.Client.Data.Models;

namespace Chaos.Client.Rendering;

/// <summary>
/// QUAVIVEX chrome for client popup windows, redrawn from each control's
/// layout geometry: frame chrome, numbered badges, button labels and captions.
/// </summary>
static class StationPopupSkin
{
    /// <summary>
    /// Maps a set name to its window title, matching keys regardless of case.
    /// </summary>
    static readonly Dictionary<string, string> Titles = new(StringComparer.OrdinalIgnoreCase)
    {
        ["_nsett"] = "SYSTEM SETTINGS", ["_nmacro"] = "COMMAND MACROS", ["_noptdlg"] = "SYSTEM",
        ["_nexch"] = "CREW TRANSFER", ["_nfriend"] = "CREW CONTACTS", ["_nusers"] = "CONNECTED CREW",
        ["_nmaill"] = "CREW MAIL", ["_nmailr"] = "INCOMING TRANSMISSION", ["_nmails"] = "SEND TRANSMISSION",
        ["_nbdlist"] = "STATION BULLETINS", ["_narlist"] = "TRANSMISSION LOG", ["_narti"] = "TRANSMISSION",
        ["_nartin"] = "WRITE BULLETIN", ["_ngcmain"] = "CREW", ["_ngcdlg0"] = "CREW MEMBERS",
        ["_ngcdlg1"] = "CREW RECRUITMENT", ["_nmoney"] = "CREDIT TRANSFER", ["litemex"] = "TRANSFER AMOUNT",
        ["lemot"] = "CREW STATUS", ["_nsvr"] = "SECTOR LINK", ["_nui_eq"] = "CREW EQUIPMENT",
        ["_nui_eqa"] = "CREW PROFILE", ["_nui_sk"] = "TRAINING", ["_nui_ev"] = "MISSION RECORD",
        ["_nui_eve"] = "MISSION BRIEF", ["_nui_ske"] = "ABILITY BRIEF", ["_nui_fam"] = "CREW RECORD",
        ["_nui_legend"] = "SERVICE RECORD", ["_nhotkem"] = "FIELD GUIDE"
    };

    /// <summary>
    /// Maps a control name to a button label, ignoring case. A control with one of these names
    /// becomes a rendered button whatever its type or set.
    /// </summary>
    static readonly Dictionary<string, string> Buttons = new(StringComparer.OrdinalIgnoreCase)
    {
        ["OK"] = "OK", ["Cancel"] = "CANCEL", ["CLOSE"] = "CLOSE", ["CloseBtn"] = "X", ["TAB_CLOSE"] = "X",
        ["Prev"] = "PREV", ["Next"] = "NEXT", ["New"] = "NEW", ["Delete"] = "DELETE", ["Up"] = "BACK",
        ["Quit"] = "CLOSE", ["View"] = "VIEW", ["Reply"] = "REPLY", ["Send"] = "SEND", ["Friends"] = "CONTACTS",
        ["Macro"] = "MACROS", ["Setting"] = "SETTINGS", ["ExitGame"] = "DISCONNECT", ["E_BTN"] = "VIEW",
        ["TabPrev"] = "<", ["TabNext"] = ">", ["PagePrev"] = "<", ["PageNext"] = ">",
        ["TAB_INTRO"] = "GEAR", ["TAB_ALBUM"] = "ALBUM", ["TAB_FAMILY"] = "CREW", ["TAB_EQUIP"] = "GEAR",
        ["TAB_SKILL"] = "TRAIN", ["TAB_EVENT"] = "LOG", ["TAB_LEGEND"] = "RECORD"
    };

    public static SKImage Render(string set, ControlPrefab prefab, int state)
    {
        // The state indexes the prefab's image list, and that image's size fixes the size of the
        // output.
        SKImage original = prefab.Images[state];
        string name = prefab.Control.Name;

        if (Buttons.TryGetValue(name, out string? label))
            return StationChrome.RenderButton(original.Width, original.Height, label, state);

        if (prefab.Control.Type != ControlType.Normal)
        {
            // Equipment slots get a caption plate, backgrounds a plain panel;
            // anything else is reskinned.
            string? cap = (set, name) switch
            {
                ("_nui_eq" or "_nui_eqa", "HEAD" or "HEAD2") => "HEAD",
                ("_nui_eq" or "_nui_eqa", "ARMOR" or "ARMOR2") => "BODY",
                ("_nui_eq" or "_nui_eqa", "CAPE" or "CAPE2" or "CAPE3") => "BACK",
                ("_nui_eq" or "_nui_eqa", "WEAPON") => "MAIN",
                ("_nui_eq" or "_nui_eqa", "SHIELD") => "OFF",
                ("_nui_eq" or "_nui_eqa", "LARM" or "RARM") => "ARM",
                ("_nui_eq" or "_nui_eqa", "LHAND" or "RHAND") => "HAND",
                ("_nui_eq" or "_nui_eqa", "EAR") => "EAR",
                ("_nui_eq" or "_nui_eqa", "NECK") => "NECK",
                ("_nui_eq" or "_nui_eqa", "LEG") => "LEG",
                ("_nui_eq" or "_nui_eqa", "FOOT") => "BOOT",
                ("_nui_eq" or "_nui_eqa", "BELT") => "BELT",
                _ => null,
            };
            // Equipment captions are always rendered in state 0, whatever state was passed in.
            if (cap is not null)
                return StationChrome.RenderButton(original.Width, original.Height, cap, 0);
            // Controls whose names contain Background, or that are in the listed names, become
            // plain panels; everything else is recoloured without a border.
            return name.Contains("Background", StringComparison.OrdinalIgnoreCase) ||
                name is "MessageDialog" or "NPCTile" or "MidImage"
                    ? StationChrome.RenderPanel(original.Width, original.Height, state)
                    : StationChrome.Reskin(original, false, state);
        }

        // Gets the layout entries for the set. The first entry is skipped throughout, so only the
        // entries after it are placed.
        var layout = DataContext.UserControls.Get(set);
        using var surface = SKSurface.Create(new SKImageInfo(original.Width * StationChrome.Density,
            original.Height * StationChrome.Density));
        var canvas = surface.Canvas;
        canvas.Clear(SKColors.Transparent);
        canvas.Scale(StationChrome.Density);
        // The base plate covers the whole window before any captions are drawn.
        StationChrome.DrawPanel(canvas, new SKRect(0, 0, original.Width, original.Height), state);

        using var paint = new SKPaint { Color = StationChrome.Cyan, IsAntialias = true };
        using var font = new SKFont(StationFonts.Display, 10f, 1f, 0f) { Edging = SKFontEdging.Antialias, Subpixel = true, Embolden = true };
        // The font and paint are shared by every caption, so each call resets the size. All
        // captions are cyan and left-aligned at the given baseline.
        void Caption(string text, float x, float baseline, float size = 9f)
        {
            font.Size = size;
            canvas.DrawText(text, x, baseline, font, paint);
        }

        // Child frame plate.
        void Frame(SKRect rect)
        {
            StationChrome.DrawPanel(canvas, rect);
        }

        // Title strip.
        float innerTop = layout.Skip(1).Where(p => p.Control.Rect.HasValue).Select(p => p.Control.Rect!.Value.Top).DefaultIfEmpty(40).Min();
        if (Titles.TryGetValue(set, out string? title))
        {
            // The title goes in the header only if the children start 30 or more units down.
            // Otherwise it runs along the bottom for windows taller than 70 and is left out for
            // smaller ones.
            if (innerTop >= 30) Caption(title, 12, 22, 12f);
            else if (original.Height > 70) Caption(title, 12, original.Height - 5, 7f);

        }

        // Child frames and captions.
        foreach (var child in layout.Skip(1))
        {
            if (child.Control.Rect is not SKRect rect) continue;
            string childName = child.Control.Name;
            // Children larger than 90x25 get a plate 2 units outside their rect; the doll and
            // portrait areas are excluded.
            if (rect.Width > 90 && rect.Height > 25 && childName is
                not ("PaperDoll" or "PAPERDOLL" or "Portrait"))
            {
                Frame(new SKRect(rect.Left - 2, rect.Top - 2, rect.Right + 2, rect.Bottom + 2));
            }
            // Children named with an N_ prefix are labelled with the rest of the name, underscores
            // turned to spaces, 30 units left of the rect but never left of x=8. For example,
            // N_MAX_HP at x=20 gives "MAX HP" at x=8.
            if (childName.StartsWith("N_", StringComparison.OrdinalIgnoreCase))
                Caption(childName[2..].Replace('_', ' '), Math.Max(8, rect.Left - 30), rect.Top + 9, 8f);
            // Profile labels to the left of each value field.
            if (set is "_nui_eq" or "_nui_eqa")
            {
                var statLabel = childName switch
                {
                    "NAME" => "CREW ID", "CLASSTEXT" => "CAREER", "CLANTEXT" => "CREW",
                    "CLANTITLETEXT" => "RANK", "TITLETEXT" => "TITLE",
                    _ => null,
                };
                // Each profile label starts 82 units left of its value field.
                if (statLabel is not null) Caption(statLabel, rect.Left - 82, rect.Top + 9, 8f);
            }
            // "Author" is relabelled FROM, while To and Title are upper-cased; all three sit at
            // x=14.
            if (childName is "Author" or "To" or "Title") Caption(childName == "Author" ? "FROM" : childName.ToUpperInvariant(), 14, rect.Top + 9, 8f);
        }

        // Scrollboard rows (_nsett / _nmacro): numbered badges with a frame per row.
        if (set is "_nsett" or "_nmacro")
        {
            // _nsett gets two columns, the second with only rows 0 to 2, so 13 rows numbered 1 to
            // 10 and 11 to 13. _nmacro gets 10 rows in one column.
            int cols = set == "_nsett" ? 2 : 1;
            for (int c = 0; c < cols; c++)
                for (int r = 0; r < 10; r++)
                {
                    if (set == "_nsett" && c == 1 && r >= 3) continue;
                    // Rows are 21 apart and columns 211 apart. Column 1, row 2 gives bx=251 and
                    // by=82, a frame from 248 to 423 across and 80 to 100 down, and badge "13" at
                    // x=227 with baseline 94.
                    int bx = 40 + c * 211, by = 40 + r * 21;
                    Frame(new SKRect(bx - 3, by - 2, bx + (set == "_nsett" ? 170 : 385) + 2, by + 18));
                    Caption((r + 1 + c * 10).ToString(), 16 + c * 211, by + 12);
                }
        }

        // System menu row captions.
        if (set == "_noptdlg")
        {
            // These fixed positions are in the window's own units and assume that set's stock
            // layout.
            Caption("AUDIO", 14, 42, 10f);
            Caption("SOUND", 14, 68);
            Caption("MUSIC", 14, 90);
        }

        // Trade panes: column captions + CR labels.
        if (set == "_nexch")
        {
            Caption("YOUR OFFER", 28, 66);
            Caption("CREW OFFER", 224, 66);
            Caption("CR", 30, 240);
            Caption("CR", 225, 240);
        }

        // NPC character popup: labels sit above the value rows.
        if (set == "lnpcd3")
        {
            Caption("CLASS", 276, 72, 8);
            Caption("LEVEL", 276, 96, 8);
            Caption("LOAD", 276, 120, 8);
            Caption("CR", 270, 234, 8);
        }
        return surface.Snapshot();
    }
}
