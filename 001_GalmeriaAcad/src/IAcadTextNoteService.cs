/*
 * Declares notes attached to objects by GlobalId. Notes are built from a note type, a data type
 * string, an arrow type and a string array, and are read back or refreshed by note id.
 */
using Galmeria.Kit;

namespace Galmeria.Acad
{
    public interface IAcadTextNoteService
    {
        GlobalId[] getObjectNotes(GlobalId objId);
        /// <summary>
        /// Returns a GlobalId, and the overload below also takes a Point3d pos.
        /// </summary>
        GlobalId addNoteToObject(GlobalId objId, CadNoteTypeList noteType, string noteDataType, 
                                 AcadNoteLineArrow arrowType, string[] data);
        GlobalId addNoteToObject(GlobalId objId, CadNoteTypeList noteType, string noteDataType, 
                                 AcadNoteLineArrow arrowType, string[] data, Point3d pos);
        void addNote(CadNoteTypeList noteType, string noteDataType, AcadNoteLineArrow arrowType, 
                     string[] data, bool isAttribute);
        /// <summary>
        /// Unlike addNoteToObject, addNote returns nothing. This overload adds left, pos and line
        /// to the five shared arguments.
        /// </summary>
        void addNote(CadNoteTypeList noteType, string noteDataType, AcadNoteLineArrow arrowType, 
                     string[] data, bool isAttribute, bool left, Point3d pos, Point3d line);
        void getNoteDataType(GlobalId noteId, out string newName, out int oldName);
        void getNoteDataRect(GlobalId noteId, out Point3d cor1, out Point3d cor2);
        void refreshData(GlobalId noteId, CadNoteTypeList noteType, AcadNoteLineArrow arrowType, string[] data);
        void setTextNotePropCommandName(string cmdName);
        void setCurrentTextStyle(string textStyle, double textSize);
    }
}
