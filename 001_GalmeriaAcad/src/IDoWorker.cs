/*
 * Declares access to named, id-indexed data entries, field values read and written through a
 * DF_INFO indexer, and lookups through far links.
 */
using Galmeria.Acad;
using Galmeria.Utils;
using Galmeria.Kit;

namespace Galmeria.Acad
{
    public interface IDoWorker
    {
        /// <summary>
        /// Values come back as object, so callers must cast them to the type the field holds.
        /// </summary>
        object this[DF_INFO field] { get; set; }
 		int AppId {get;}
		string TypeName {get;}
		bool CopyStruct(IDoWorker doWorker);
		ErrCode addData(string dataType, string dataName, int id);
        ErrCode remData(string dataName, int id);

		IDoWorker getDoDrive(string dataName, int id);
		int getDataLength(string dataName);
        ErrCode remDataArr(string dataName);

		GlobalId getFarLink(GlobalId refId);
		void updateExistingFarLinks();
		GlobalId getRefObjectId(GlobalId refId);
		HandleId DoParentId { get; set; }
	}
}
