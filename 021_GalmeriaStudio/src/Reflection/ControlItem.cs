/*
 * Describes one UI control or command entry built from a ControlAttribute. It holds a path-style
 * name, caption and parent path, plus the image, index, tag, control and command types and
 * assembly copied from the attribute. The public constructor splits the resource name at its last
 * backslash. Subclasses such as BarItem use the protected parameterless constructor, set the text
 * fields themselves, and then call Init for the rest.
 */
using System;
using System.Reflection;
using Galmeria.Reflection;
using Galmeria.Studio.Attributes;

namespace Galmeria.Studio.Reflection
{
    public class ControlItem
    {
        #region member objects
        private string _Name;
        private string _Caption;
        private string _Parent;
        private object _Image;
        private int _Index;
        private object _Tag;
        private Type _ControlType;
        private Type _CommandType;
        private Assembly _Assembly;
        #endregion

        #region member methods
        public ControlItem(ControlAttribute ca)
        {
            // The name needs at least one backslash. Otherwise LastIndexOf returns -1 and the
            // parent Substring throws ArgumentOutOfRangeException.
            string name = ResourceExtractor.ExtractString(ca.Name);
            string caption = name.Substring(name.LastIndexOf('\\') + 1);
            string parent = name.Substring(0, name.LastIndexOf('\\'));
            _Name = caption;
            // Only main-menu entries drop ampersands from the name. "MainMenu\&File\&Save" becomes
            // Name "MainMenu\&File\Save", while "ToolBar\&Cut" keeps "ToolBar\&Cut". The caption
            // keeps its ampersand in both cases.
            if (parent.StartsWith("MainMenu"))
            {
                _Name = _Name.Replace("&", "");
            }
            _Name = parent + "\\" + _Name;
            _Caption = caption;
            _Parent = parent;

            Init(ca);
        }
        #endregion

        #region member properties
        /// <summary>
        /// Copies only the non-text attribute values and leaves Name, Caption and Parent as they
        /// are, so both constructors fill those separately.
        /// </summary>
        protected void Init(ControlAttribute ca)
        {
            Tag = ca.Tag;
            Image = ca.Image;
            CommandType = ca.CommandType;
            ControlType = ca.ControlType;
            Index = ca.Index;
            Assembly = ca.Assembly;
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public string Caption
        {
            get { return _Caption; }
            set { _Caption = value; }
        }

        public string Parent
        {
            get { return _Parent; }
            set { _Parent = value; }
        }

        public object Image
        {
            get { return _Image; }
            set { _Image = value; }
        }

        public int Index
        {
            get { return _Index; }
            set { _Index = value; }
        }

        public object Tag
        {
            get { return _Tag; }
            set { _Tag = value; }
        }

        public Type ControlType
        {
            get { return _ControlType; }
            set { _ControlType = value; }
        }

        public Type CommandType
        {
            get { return _CommandType; }
            set { _CommandType = value; }
        }

        public Assembly Assembly
        {
            get { return _Assembly; }
            set { _Assembly = value; }
        }
        #endregion


        /// <summary>
        /// Leaves every field at its default so a subclass can fill the text fields itself before
        /// calling Init.
        /// </summary>
        protected ControlItem()
        { }
    }
}
