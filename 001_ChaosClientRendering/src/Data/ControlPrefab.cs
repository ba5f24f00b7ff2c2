using SkiaSharp;

namespace Chaos.Client.Data.Models;

/// <summary>
///     One control of a control set, with one image per state, indexed by state.
/// </summary>
public sealed record ControlPrefab(Control Control, SKImage[] Images);

/// <summary>
///     A control's layout: its name, its kind and its rect within the set's frame.
/// </summary>
public sealed record Control(string Name, ControlType Type, SKRect? Rect);
