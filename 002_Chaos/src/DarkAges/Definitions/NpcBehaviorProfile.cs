/*
 * Twelve NPC behavior profiles stored as byte, implicitly numbered from Stationary (0) through
 * Social (11), in declaration order.
 */
#pragma warning disable

namespace Chaos.DarkAges.Definitions
{
	public enum NpcBehaviorProfile : byte
	{
		Stationary,
		SmallRadiusWander,
		LargeRadiusWander,
		PatrolRoute,
		PointOfInterestRoute,
		Worker,
		Civilian,
		Guard,
		Shopkeeper,
		Technician,
		Traveler,
		Social,
	}
}
