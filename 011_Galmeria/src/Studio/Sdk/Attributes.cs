// Studio SDK: the attributes by which add-ins register their bars, controls, documents, projects and views.
using System;
using System.Reflection;

namespace Galmeria.Studio.Attributes
{
    /// <summary>Marks an add-in assembly; the plug-in system builds its IExtension classes.</summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class AddInAttribute : Attribute
    {
        public AddInAttribute(params Type[] types)
        {
            Types = types;
        }

        /// <summary>The IExtension classes of the add-in, connected in this order.</summary>
        public Type[] Types { get; private set; }
    }

    /// <summary>A menu, tool bar or docking bar, by its path name ("MainMenu", "ToolBar\\View" ...).</summary>
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class, AllowMultiple = true)]
    public class BarAttribute : ControlAttribute
    {
        public BarAttribute(string name)
            : base(name)
        {
        }

        public object Caption { get; set; }
    }

    /// <summary>A control of a bar ("MainMenu\\Файл\\Открыть") and the command it runs, or a control type.</summary>
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class, AllowMultiple = true)]
    public class ControlAttribute : Galmeria.Reflection.ItemAttribute
    {
        public ControlAttribute(string name)
        {
            Name = name;
        }

        public ControlAttribute(Type controlType)
        {
            ControlType = controlType;
            Name = controlType.Name;
        }

        public object Image { get; set; }
        public Type ControlType { get; set; }
        public Assembly Assembly { get; set; }
        public object Tag { get; set; }
        public Type CommandType { get; set; }
        public int Index { get; set; }
    }

    /// <summary>A document type: the class it sits on is the document's object.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DocumentAttribute : ItemAttribute
    {
        public DocumentAttribute(string text, string category)
            : base(text, category)
        {
            Text = text;
        }

        public Type[] ViewTypes { get; set; }
        public string DefaultFolder { get; set; }

        /// <summary>The file name a project gives its one document of this type.</summary>
        public string FileName { get; set; }
    }

    /// <summary>A project type.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ProjectAttribute : ItemAttribute
    {
        public ProjectAttribute(string text, string category)
            : base(text, category)
        {
            Text = text;
        }
    }

    /// <summary>A view type and the document types it shows.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ViewAttribute : ItemAttribute
    {
        public ViewAttribute(string text)
            : base(text)
        {
            Text = text;
        }

        public Type[] DocumentTypes { get; set; }
    }

    /// <summary>A property of a project's object that holds one of the project's documents.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ProjectItemAttribute : Attribute
    {
    }

    /// <summary>A List&lt;T&gt; property holding documents of a registered type, kept as sub-documents.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SubDocumentsAttribute : Attribute
    {
    }
}
