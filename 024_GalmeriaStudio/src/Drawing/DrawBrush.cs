/*
 * Wraps a WPF Brush together with the CwColor it stands for. SystemBrush exposes the brush and
 * Color exposes the color. Both are set only in the constructor. Dispose has an empty body, so
 * disposing leaves the wrapped brush untouched.
 */
using System;
using System.Windows.Media;
using System.Windows.Markup;
using Galmeria.Utils;

namespace Galmeria.Studio.Drawing
{
    internal class DrawBrush : IDrawBrush, IDisposable, IBitmapBrush
    {
        /// <summary>
        /// Внутренняя кисть
        /// </summary>
        private readonly Brush _brush;

        /// <summary>
        /// Конструктор
        /// </summary>
        public DrawBrush(Brush brush, CwColor color)
        {
            Color = color;
            _brush = brush;
        }

        /// <summary>
        /// Внутренняя кисть
        /// </summary>
        public Brush SystemBrush
        {
            get { return _brush; }
        }

        /// <summary>
        /// Реализация IDispose
        /// </summary>
        public void Dispose()
        {
            
        }


        public CwColor Color { get; private set; }
    }
}
