namespace AnimationOrTween
{
	/// <summary>
	/// Possible options when toggling an object
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The underlying values follow the sign of the playback direction, with zero meaning
		/// toggle.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
