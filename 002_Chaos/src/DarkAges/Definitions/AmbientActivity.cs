/*
 * Eleven ambient activity kinds stored as byte, implicitly numbered from Wait (0) to ReturnHome
 * (10).
 */
#pragma warning disable

namespace Chaos.DarkAges.Definitions
{
	public enum AmbientActivity : byte
	{
		Wait,
		Walk,
		LookAround,
		Sit,
		UseConsole,
		InspectMachinery,
		Talk,
		StandAtPoint,
		Work,
		IdleAnimation,
		ReturnHome,
	}
}
