/*
 * Names image slots by number. Each member has an explicit value, so the numbers run from 0 to 29
 * with no gaps and do not change if members are reordered in source.
 */
namespace Galmeria.Studio.Core
{
    public enum Images
    {
        CloseSolution = 0,

        HelpContents = 1,

        NewFile = 2,

        NewSolution = 3,

        Open = 4,

        OpenFile = 5,

        Output = 6,

        Properties = 7,

        Save = 8,

        SaveAll = 9,

        TaskList = 10,

        Gear = 11,

        Delete = 12,

        OpenView = 13,

        Dial = 14,

        folder_view = 15,

        Workspace = 16,

        Workspace16 = 17,

        PropImg = 18,
      
        AddExistDoc = 19,
   
        AddExistDwg = 20,
  
        AddNewDoc = 21,
    
        ShowFileLocation = 22,
      
        OpenDoc = 23,
    
        RemoveDoc = 24,
       
        BookNew = 25,

        BookClose = 26,
        
        OpenBlue = 27,
        
        SaveBlue = 28,
      
        /// <summary>
        /// DwgBlue holds the highest value, 29, so a new member added after it would take 30 to
        /// keep the sequence unbroken.
        /// </summary>
        DwgBlue = 29
    }
}
