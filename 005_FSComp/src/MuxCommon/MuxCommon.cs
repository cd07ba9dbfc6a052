namespace MuxCommon
{
	/// <summary>
	/// Status codes of the component. MUXSTATUS_SUCCESS, STATUS_SUCCESS and NO_ERROR are one
	/// value under the names the facade, the worker and the descriptor reader use.
	/// </summary>
	public enum MuxStatusCode
	{
		MUXSTATUS_SUCCESS = 0,
		STATUS_SUCCESS = MUXSTATUS_SUCCESS,
		NO_ERROR = MUXSTATUS_SUCCESS,
		MUXSTATUS_INVALID_MODE,
		MUXSTATUS_OUT_OF_MEMORY,
		STATUS_EXECUTING,
		STATUS_PROGRESS,
		STATUS_ABORT,
		STATUS_INVALID_SEQUENCE,
		STATUS_INTERNAL_ERROR,
		STATUS_PARAM_ERROR,
		STATUS_ALLOCATION_ERROR,
		STATUS_FS_ALLOCATION_ERROR,
		STATUS_UDF_IMAGE_ERROR,
		STATUS_FILE_ADDR_MAP_ERROR,
		FSC_E_EXCEPTION,
		FSC_E_USER_ABORT,
		MUX_ILLEGAL,
		MUX_ABORT,
		MUX_ERROR,
		MUX_ERROR_INCONSISTENCYINDB,
		MUX_XML,
		FS_XML_NOT_FOUND,
		FS_INTERNAL_ERROR,
		FS_ANALYZE_FS_XML,
		FS_XSD_VERSION_INVALID,
		FS_XML_VALUE_INVALID,
		FS_XML_VALUE_TRUNC,
		FS_NOT_FOUND_XML_NODE,
		GENERAL__XML_ADDR_MAP_FILE_CANNOT_OPEN,
		GENERAL__XML_ADDR_MAP_FILE_INTERNAL_ERROR,
		GENERAL__XML_UNABLE_TO_OPEN,
	}

	/// <summary>
	/// What GetProgress hands the host: the status, the stage text, the percentage done
	/// (-1 when a step starts or ends) and the file being worked on.
	/// </summary>
	public class StatusInfo
	{
		public MuxStatusCode Status;
		public string Message;
		public int Percent;
		public string FilePath;
	}

	public static class CMuxConst
	{
		public const uint CONST_NUMBER_BYTES_IN_SECTOR = 2048;
	}
}
