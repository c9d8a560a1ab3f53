using System;

namespace Galmeria.Studio.UnitTest
{
    /// <summary>
    /// Marks a Class as exposing methods marked with the TestMethodAttribute attribute.
    /// This attribute labels the class as being a container for unit tests.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited=true)]
    public class CwTestClassAttribute : Attribute
    {
        /// <summary>
        /// Inherited is true, so subclasses of a marked class are found as test containers too. The
        /// attribute is allowed at most once per class.
        /// </summary>
        public string Text
        {
            get;
            set;
        }

        public string Category
        {
            get;
            set;
        }

        public Type SettingsControlType
        {
            get;
            set;
        }
    }
    

}
