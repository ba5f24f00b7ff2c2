/*
 * Decides travel access and destination visibility from caller-supplied counter, item and tag
 * lookups plus a level, and the visibility rule may reuse the access check.
 */
namespace Chaos.DarkAges.Travel;
public static class TravelPolicy{
 public static TravelAccess Check(IEnumerable<TravelRequirement> requirements,Func<string,int> counter,Func<string,int> item,Func<string,string> tag,int level){
  // Stops at the first unmet requirement and returns its Reason, and any unknown kind counts as
  // unmet.
  foreach(var e in requirements){bool met;switch(e.Kind){case "counter":met=counter(e.Key) is var c&&c>=e.Minimum&&c<=e.Maximum;break;case "item":met=item(e.Key)>=e.Minimum;break;case "tag":met=tag(e.Key)==e.Value;break;case "level":met=level>=e.Minimum&&level<=e.Maximum;break;default:met=false;break;}if(!met)return new(false,e.Reason);}
  return new(true,"");}
 /// <summary>
 /// An unknown visibility mode hides the node.
 /// </summary>
 public static bool Visible(TravelDestination node,string layer,Func<string,int> counter,Func<string,int> item,Func<string,string> tag,int level)=>node.Visibility switch{"always"=>true,"discovered"=>counter(node.DiscoveryCounter(layer))>0,"requirements"=>Check(node.VisibilityRequirements,counter,item,tag,level).Allowed,_=>false};
}
