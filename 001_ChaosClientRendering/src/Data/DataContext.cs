using System.Text.Json;
using System.Text.Json.Serialization;
using Chaos.Client.Data.Models;
using SkiaSharp;

namespace Chaos.Client.Data;

public static class DataContext
{
    /// <summary>
    ///     Control sets, one JSON file per set: an array of controls in layout order, the set's own
    ///     frame first, each with its name, type, rect <c>[left, top, right, bottom]</c> and number of
    ///     states. The original control art does not ship, so each state's image is a blank
    ///     placeholder the size of the rect.
    /// </summary>
    public static class UserControls
    {
        private static readonly JsonSerializerOptions Options = new(JsonSerializerDefaults.Web) { Converters = { new JsonStringEnumConverter() } };

        /// <summary>
        ///     The folder that holds the sets; the one beside the program unless set.
        /// </summary>
        public static string Folder { get; set; } = Path.Combine(AppContext.BaseDirectory, "Data", "UserControls");

        public static List<ControlPrefab> Get(string set)
        {
            var controls = JsonSerializer.Deserialize<ControlData[]>(File.ReadAllText(Path.Combine(Folder, set + ".json")), Options)
                           ?? throw new InvalidDataException($"Empty control set: {set}");

            return controls.Select(control =>
            {
                var rect = new SKRect(control.Rect[0], control.Rect[1], control.Rect[2], control.Rect[3]);
                var images = Enumerable.Range(0, control.States).Select(_ => Blank((int)rect.Width, (int)rect.Height)).ToArray();

                return new ControlPrefab(new Control(control.Name, control.Type, rect), images);
            }).ToList();
        }

        private static SKImage Blank(int width, int height)
        {
            using var bitmap = new SKBitmap(width, height, SKColorType.Rgba8888, SKAlphaType.Premul);
            bitmap.Erase(SKColors.Transparent);

            return SKImage.FromBitmap(bitmap);
        }

        private sealed record ControlData(string Name, ControlType Type, float[] Rect, int States);
    }
}
