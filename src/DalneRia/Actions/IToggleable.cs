/*
 * Contract for objects with an on/off state that can be read and set.
 */
namespace DalneRia.Actions
{
	public interface IToggleable
	{
		bool IsOn { get; set; }
	}
}
