/*
 * Frames a travel scene as JSON behind a version byte and a big-endian two-byte length, and
 * decodes such frames back, rejecting any that fail bounds checks.
 */
using System.Buffers.Binary;
using System.Text.Json;
namespace Chaos.DarkAges.Travel;
public static class TravelWire{
 public const byte OpCode=0x7D,Version=1;public const int MaximumBytes=30000;
 /// <summary>
 /// A payload over MaximumBytes throws, which also keeps its length within the ushort field, so a
 /// 100-byte payload gives a 103-byte frame.
 /// </summary>
 public static byte[] Encode(TravelScene scene){var value=JsonSerializer.SerializeToUtf8Bytes(scene,TravelCatalog.JsonOptions);if(value.Length>MaximumBytes)throw new InvalidDataException("Travel scene exceeds packet bounds");var bytes=new byte[value.Length+3];bytes[0]=Version;BinaryPrimitives.WriteUInt16BigEndian(bytes.AsSpan(1,2),(ushort)value.Length);value.CopyTo(bytes,3);return bytes;}
 /// <summary>
 /// Malformed frames, bad JSON and out-of-range fields all return null rather than throw, bytes
 /// after the payload are ignored, and destination ids must be unique.
 /// </summary>
 public static TravelScene? Decode(ReadOnlySpan<byte> bytes){if(bytes.Length<3||bytes[0]!=Version)return null;var length=BinaryPrimitives.ReadUInt16BigEndian(bytes.Slice(1,2));if(length>MaximumBytes||bytes.Length<3+length)return null;try{var s=JsonSerializer.Deserialize<TravelScene>(bytes.Slice(3,length),TravelCatalog.JsonOptions);return s!=null&&s.MapId is>0 and<=short.MaxValue&&s.Width is>=8 and<=128&&s.Height is>=8 and<=128&&s.Destinations!=null&&s.Routes!=null&&s.Destinations.Count<=64&&s.Routes.Count<=128&&Text(s.LayerId)&&Text(s.Name)&&Text(s.Region)&&Text(s.Kind)&&s.Destinations.All(n=>n!=null&&n.X>=0&&n.Y>=0&&n.X<s.Width&&n.Y<s.Height&&Text(n.Id)&&Text(n.Name)&&Text(n.Icon)&&Text(n.Animation)&&n.Reason!=null&&n.Reason.Length<=160)&&s.Destinations.Select(n=>n.Id).Distinct().Count()==s.Destinations.Count&&s.Routes.All(r=>r!=null&&Text(r.Id)&&r.Path!=null&&r.Path.Length is>=2 and<=512&&r.Path.All(p=>p!=null&&p.Length==2&&p[0]>=0&&p[1]>=0&&p[0]<s.Width&&p[1]<s.Height))?s:null;}catch(JsonException){return null;}}
 static bool Text(string text)=>!string.IsNullOrWhiteSpace(text)&&text.Length<=160;
}
