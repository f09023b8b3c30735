/*
 * Indicator states: off, left, right, or both sides at once.
 */
namespace DalneRia.Core
{
	public enum IndicatorStatus
	{
		Off,
		Left,
		Right,
		Both
	}
}
