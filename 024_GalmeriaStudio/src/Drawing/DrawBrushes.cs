/*
 * Provides three fixed drawing brushes, each pairing a WPF brush with a matching color value. Each
 * brush is built once per DrawBrushes instance into a readonly field, and its getter always
 * returns that same object.
 */
using System.Windows.Media;
using System.Windows;
using Galmeria.Utils;

namespace Galmeria.Studio.Drawing
{
    class DrawBrushes : IDrawBrushes
    {
        #region Black Property Implementation

        /// <summary>
        /// Assigned at construction and never replaced, so repeated reads of Black give one object.
        /// </summary>
        readonly IDrawBrush _black = new DrawBrush(Brushes.Black, CwColors.Black);

        public IDrawBrush Black
        {
            get { return _black; }
        }
        #endregion Black Property Implementation

        #region Window Property Implementation

        /// <summary>
        /// This uses the WPF system window brush, paired with the color from
        /// GalvaRio.Utils.SystemColors.
        /// </summary>
        readonly IDrawBrush _window = new DrawBrush(SystemColors.WindowBrush, GalvaRio.Utils.SystemColors.WindowColor);

        public IDrawBrush Window
        {
            get { return _window; }
        }

        #endregion Window Property Implementation

        #region White Property Implementation

        /// <summary>
        /// Built the same way as Black, from the WPF white brush and the matching CwColors value.
        /// </summary>
        readonly IDrawBrush _white = new DrawBrush(Brushes.White, CwColors.White);

        public IDrawBrush White
        {
            get { return _white; }
        }

        #endregion White Property Implementation
        
    }
}
