using System.Text.Json;
namespace Chaos.DarkAges.Travel;
public static class TravelCatalog{
 /// <summary>
 /// The travel wire's one set of options, web defaults, so both sides read the same names.
 /// </summary>
 public static readonly JsonSerializerOptions JsonOptions=new(JsonSerializerDefaults.Web);
}
