namespace FSComp
{
	/// <summary>
	/// Where the host is in its call order: SetParameter, DB_Allocation, CreateImage.
	/// </summary>
	internal enum CmdSequence
	{
		SEQ_SET_PARAMETER,
		SEQ_CREATE_IMAGE,
		SEQ_COMPLETE,
	}
}
