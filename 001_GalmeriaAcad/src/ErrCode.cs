/*
 * Declares the status codes that the services return. Values start at 1 and skip 13, so
 * default(ErrCode), which is 0, matches no member.
 */
namespace Galmeria.Acad
{
	public enum ErrCode
	{
		sOK = 1,
		sFALSE = 2,
		eFAIL = 3,
		eNOINTERFACE = 4,
		eInitAppDFailed = 5,
		eNoPlugIn = 6,
		eNone = 7,
		eInvalidIndex = 8,
		eOsnapMode = 9,
		eAlreadyExist = 10,
		eNotFound = 11,
		sNo = 12,
		eLocked = 14,
		eUserCancel = 15,
		eInvalidInput = 16,
		eLimit = 17,
		eNotEnabled = 18,
		eBadCast = 19,
		eWriteDenied = 20,
	};
}
