/*
 * Grid splitter carrying a string id and a SaveSplitter flag that defaults to true.
 */
using System.Windows;
using System.Windows.Controls;

namespace Galmeria.Studio.WPF.SaveFormPosition
{
    public class SaveGridSplitter : GridSplitter
    {
        private static int _created;
        private string _instId;
        
        public string InstId
        {
            get { return _instId; }
            set { _instId = value; }
        }

        bool _saveSplitter = true;

        public SaveGridSplitter()
        {
            // Ids are sequential across all instances: the first gets "1" and the third "3". After
            // ResetCreatedCount sets the counter back, the next one gets "1" again.
            _instId = (++_created).ToString();
        }

        public static void ResetCreatedCount()
        {
            _created = 0;
        }

        public bool SaveSplitter
        {
            get { return _saveSplitter; }
            set { _saveSplitter = value; }
        }
    }
}
