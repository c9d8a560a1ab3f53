using System;
using System.Windows;
using System.Windows.Controls;

namespace Galmeria.Reflection
{
    public class PropPageButtonAttribute : ItemAttribute
    {
        /// <summary>
        /// The type that handles the button on the property page.
        /// </summary>
        public Type HandlerType { get; set; }
    }



}
