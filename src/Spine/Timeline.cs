namespace Spine {
	/// <summary>
	/// Every timeline kind implements this one Apply, so changing its parameters touches them all.
	/// </summary>
	public interface Timeline {
		/// <summary>Applies this timeline to the skeleton.</summary>
		/// <param name="time">The time in seconds controlling interpolation.</param>
		void Apply (Skeleton skeleton, float lastTime, float time, ExposedList<Event> events, float alpha);
	}
}
