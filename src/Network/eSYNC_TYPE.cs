namespace Network
{
	/// <summary>
	/// What a battle sync request (COMM_CS_REQBATTLESYNCDATA) tells the room. The server hands it
	/// on to both players of the room with COMM_SC_NOTIBATTLESYNCDATA.
	/// </summary>
	public enum eSYNC_TYPE : int
	{
		/// <summary>The player reached the result screen, where a rematch can be asked for.</summary>
		PVP_READY = 4,
		/// <summary>The player came back to the mode page for the rematch both sides accepted.</summary>
		PVP_REMATCH_ENTER = 5,
	}
}
