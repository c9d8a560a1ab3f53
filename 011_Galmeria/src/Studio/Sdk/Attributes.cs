// Studio SDK: the attributes by which add-ins register their bars, controls, documents, projects and views.
using System;
using System.Reflection;

namespace Galmeria.Studio.Attributes
{
    /// <summary>Marks an add-in assembly; the plug-in system builds its IExtension classes.</summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class AddInAttribute : Attribute
    {
    }

    /// <summary>A menu, tool bar or docking bar, by its path name ("MainMenu", "ToolBar\\View" ...).</summary>
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class, AllowMultiple = true)]
    public class BarAttribute : Galmeria.Reflection.ItemAttribute
    {
        public BarAttribute(string name)
        {
            Name = name;
        }

        public object Caption { get; set; }
        public Assembly Assembly { get; set; }
        public int Index { get; set; }
        public Type CommandType { get; set; }
        public Type ControlType { get; set; }
        public Enum Image { get; set; }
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

        public Enum Image { get; set; }
        public Type ControlType { get; set; }
        public Assembly Assembly { get; set; }
        public object Tag { get; set; }
        public Type CommandType { get; set; }
        public int Index { get; set; }
    }

    /// <summary>A document type: the class it sits on is the document's object.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DocumentAttribute : Galmeria.Reflection.ItemAttribute
    {
        public DocumentAttribute(string text, string category)
        {
            Text = text;
            Name = text;
            Category = category;
            User = true;
        }

        public Type[] ViewTypes { get; set; }
        public string DefaultFolder { get; set; }
        public string[] FileExt { get; set; }
        public bool User { get; set; }
        public Type Serializer { get; set; }
        public Type Creator { get; set; }
    }

    /// <summary>A project type.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ProjectAttribute : Galmeria.Reflection.ItemAttribute
    {
        public ProjectAttribute(string text, string category)
        {
            Text = text;
            Name = text;
            Category = category;
        }

        public string[] FileExt { get; set; }
    }

    /// <summary>A view type and the document types it shows.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ViewAttribute : Galmeria.Reflection.ItemAttribute
    {
        public ViewAttribute(string text)
        {
            Text = text;
            Name = text;
        }

        public Type[] DocumentTypes { get; set; }
    }

    /// <summary>A List&lt;T&gt; property holding documents of a registered type, kept as sub-documents.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SubDocumentsAttribute : Attribute
    {
    }
}
