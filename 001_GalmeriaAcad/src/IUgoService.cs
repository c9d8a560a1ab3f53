/*
 * Declares a list of files that can be added, removed, listed and reloaded, and lookups of entries
 * by file name and name. It also declares copies of ids, layers and dimension styles into other
 * databases, and WoUgoData read through out parameters.
 */
using System;
using Galmeria.Kit;
using Galmeria.Acad;


namespace Galmeria.Acad
{
	public interface IUgoService
	{
		ErrCode addUgoFile(string fName);
		ErrCode remUgoFile(string fName);
		string[] getUgoFiles();
		ErrCode reloadUgoBase();

		WoUgoData[] getUgoList();
		WoUgoData[] getUgoListFromCurFile();
		ObjectId getUgoId(string fileName, string ugoName);
		ObjectId copyUgoId(GlobalId ugoId, String toDbFileName);
		ObjectId copyLayer(string layername, int origDbId, int destDbId);
		ObjectId copyDimensionStyle(string dimStyleName, string dbFileName, int destDbId);
		ErrCode getWoUgoData(GlobalId woId, out WoUgoData ugoData);
		ErrCode getBlockUgoData(ObjectId blkId, out WoUgoData ugoData);
		/// <summary>
		/// Pairs with getBlockUgoData above, and both are keyed by a block ObjectId.
		/// </summary>
		ErrCode setBlockUgoData(ObjectId blkId, WoUgoData ugoData);
		ErrCode setPlugPoint();
		ErrCode getUgoData(string ugoName, out WoUgoData ugoData);

		ErrCode reloadUgo(string fileName, string ugoName);
		string[] getFileBlocks(string fileName);
        string[] getCurDwgBlocks();
		ObjectId[] copyBlockEntities(string fileName, string ugoName);
	}

}
