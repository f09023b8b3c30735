/*
 * UI contract exposing a single text value that can be read and set.
 */
namespace DalneRia.UI
{
	public interface ITextDisplay
	{
		string Text { get; set; }
	}
}
