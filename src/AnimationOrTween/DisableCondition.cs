namespace AnimationOrTween
{
	/// <summary>
	/// When reversing items, there is an option to disable them if the target is zero.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Mirrors Direction: -1 disables after reverse, 1 after forward, and 0 never disables.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
