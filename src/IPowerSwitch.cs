/*
 * Read-only on/off switch that raises StatusChanged with itself as the argument.
 */
using System;

public interface IPowerSwitch
{
	event Action<IPowerSwitch> StatusChanged;

	bool IsOn { get; }
}
