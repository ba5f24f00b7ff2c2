namespace Chaos.Client.Data.Models;

public enum ControlType
{
    /// <summary>
    ///     A set's own frame, which a skin redraws whole.
    /// </summary>
    Normal,
    Button,
    Image
}
