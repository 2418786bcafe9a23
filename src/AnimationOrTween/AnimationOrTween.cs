namespace AnimationOrTween
{		
	/// <summary>
	/// Direction:
	/// Forward means playing from beginning to end.
	/// Reverse means playing from end to beginning.
	/// Toggle means playing forward if not currently playing (or reverse if finished), reverse if currently playing forward.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The values work as signs: -1 plays backward and 1 forward.
		/// </summary>
		Reverse		= -1,
		
		Toggle		= 0,
		
		Forward		= 1
	}
	
	/// <summary>
	/// Enable condition specifies what happens when an Animation is played.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing  = 0,
		
		EnableThenPlay = 1
	}
	
	/// <summary>
	/// Disable condition specifies what happens when an Animation finishes playing
	/// </summary>

	public enum DisableCondition
	{
		DoNotDisable		= 0,
		
		/// <summary>
		/// The signs match Direction, so -1 goes with Reverse and 1 with Forward.
		/// </summary>
		DisableAfterReverse		= -1,
		
		DisableAfterForward		= 1,
	}
}
