/*
 * Declares the field type codes and a service that registers arrays of DF_INFO under a string name
 * together with an int version.
 */
using Galmeria.Utils;
using Galmeria.Kit;

namespace Galmeria.Acad
{
    /// <summary>
    /// Values are neither contiguous nor in numeric order, since T_BOOL is 4 but comes after
    /// T_VIDARRAY at 18. Casting an unlisted int such as 3 yields an unnamed value, and None is 0,
    /// the default.
    /// </summary>
    public enum DF_Type 
	{
		None = 0, 
		T_INT = 1, 
		T_INTARRAY = 2,
		T_DOUBLE = 7, 
		T_DOUBLEARRAY = 8,
		T_CSTR = 9,
		T_CSTRARRAY = 10,
		T_VID = 17,
		T_VIDARRAY = 18,
		T_BOOL = 4,
		T_BOOLARRAY = 19,
		T_HID = 20,
		T_HIDARRAY = 21,
		T_REF = 22,
		T_REFARRAY = 23,
		T_GUID = 24,
		T_GUIDARRAY = 25,
		T_PNT3DARRAY = 26,
		T_LINESEG = 27,
		T_ANGLE_RAD = 28,
		T_LINE_TYPE = 29
	};

	public interface IDataFieldRegisterService
	{
		ErrCode registerNames(string name, DF_INFO[] fields, int version);
		ErrCode unregisterNames(string name);
		DF_INFO[] getRegisteredNames(string name);
		int getDOCIDVersionId(string name);
		bool isName(string name);
	}
}
