/*
 * Declares creating, opening, saving and closing databases by file name, and choosing the current
 * one by file name or by int paperId.
 */
using Galmeria.Kit;
using Galmeria.Data;
using Galmeria.Utils;

namespace Galmeria.Acad
{
    public interface IDatabaseSetterService
    {
        ErrCode newDataBase(string fileName, string templName);
        ErrCode openDataBase(string fileName, bool write);
        ErrCode closeDataBase(string filename);
        ErrCode saveDataBase(string filename);
        ErrCode setIndexToDataBase(string fileName, int paperId);
        ErrCode setDataBase(string fileName);
        ErrCode setDataBase(int paperId);
        ErrCode remDataBase();
        bool isOpenedDB(string fileName);
        bool isOpenedDB(int paperId);
        string getCurrentPaperName();
        int getCurrentPaperId();

        void checkDbStackOnEmpty();

    }
}
