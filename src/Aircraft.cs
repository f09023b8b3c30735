/*
 * Abstract base for flying units; it only forwards the unit name to Unit.
 */
using SaveGameSystem;

public abstract class Aircraft : Unit
{
	protected Aircraft(string name) : base(name)
	{}
}
