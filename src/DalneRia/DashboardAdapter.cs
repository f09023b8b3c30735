/*
 * Declares an empty dashboard adapter class with no members.
 */
using DalneRia.UI;
using DalneRia.Core;

namespace DalneRia
{
	public class DashboardAdapter
	{
    }
}
