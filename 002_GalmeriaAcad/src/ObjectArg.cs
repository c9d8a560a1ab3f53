using System.Windows.Interop;
using System.Windows;

namespace Galmeria.Acad
{
    /// <summary>
    /// Event data that carries an object, with a Handled flag that handlers can set.
    /// </summary>
    public class ObjectArg : System.EventArgs
    {
        private object _argObject;

        /// <summary>
        /// Создаваемый объект
        /// </summary>
        public object ArgObject
        {
            get { return _argObject; }
            set { _argObject = value; }
        }

        /// <summary>
        /// .ctor
        /// </summary>
        /// <param name="createdObject"></param>
        public ObjectArg(object createdObject)
        {
            ArgObject = createdObject;
        }

        /// <summary>
        /// Флаг обработки
        /// </summary>
        public bool Handled { get; set; }
    }
}
