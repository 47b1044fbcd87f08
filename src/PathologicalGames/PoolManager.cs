namespace PathologicalGames
{
	/// <summary>
	/// This is the internal back-end for the spawn pool system. It contains methods
	/// that are used internally by the spawn pool system scripts (framework).
	/// </summary>
	public static class PoolManager
	{
		/// <summary>
		/// Returns a dictionary where pools are keyed by their names.
		/// </summary>
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}
}
