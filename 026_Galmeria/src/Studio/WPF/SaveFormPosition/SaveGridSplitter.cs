using System.Windows;
using System.Windows.Controls;

namespace Galmeria.Studio.WPF.SaveFormPosition
{
    /// <summary>
    /// GridSplitter с сохранением своей позиции в пользовательских настройках
    /// </summary>
    public class SaveGridSplitter: GridSplitter
    {
        //необходимо для того чтобы можно было делать несколько разных сплитителей в окне
        //и их различать по InstId
        private static  int _created;

        private int _instId;

        public int InstId
        {
            get { return _instId; }
            set { _instId = value; }
        }

        private bool _saveSplitter = true;

        public SaveGridSplitter() {
            // Ids run 1, 2, 3 in creation order since the last reset. A splitter keeps the same id
            // only if the splitters are created in the same order each time.
            _instId = ++_created;
        }

        /// <summary>
        ///  Сброс счетчика App сиплитера
        /// </summary>
        public static void ResetCreatedCount()
        {
            // Resets the count so the next splitter created gets id 1 again.
            _created = 0;
        }

        /// <summary>
        /// Можно сохранить его положение, иногда нельзя
        /// </summary>
        public bool SaveSplitter
        {
            get { return _saveSplitter; }
            // Defaults to true.
            set { _saveSplitter = value; }
        }
    }
}
