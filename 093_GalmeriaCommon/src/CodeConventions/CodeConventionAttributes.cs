using System;

namespace Galmeria.Common.CodeConventions.Attributes
{
    // Markers that document code conventions; nothing reads them at run time.

    /// <summary>
    /// The member or type belongs to the public interface of its library.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public sealed class PublicInterfaceAttribute : Attribute
    {
    }

    /// <summary>
    /// A struct whose default value is not usable: one of the named members (IsValid, IsInitialized, ...)
    /// must be checked before use.
    /// </summary>
    [AttributeUsage(AttributeTargets.Struct, Inherited = false)]
    public sealed class StructShouldBeCheckedBeforeUseAttribute : Attribute
    {
        public StructShouldBeCheckedBeforeUseAttribute(params string[] memberNames) => MemberNames = memberNames;

        public string[] MemberNames { get; }
    }

    /// <summary>
    /// The property's value is shown in the debugger through its ToString.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = false)]
    public sealed class UseToStringDebugAttribute : Attribute
    {
    }

    /// <summary>
    /// A temporary (scaffolding) implementation that is meant to be replaced.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public sealed class ScaffoldAttribute : Attribute
    {
    }

    /// <summary>
    /// The class implements the given service type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = true, Inherited = false)]
    public sealed class ImplementationForAttribute : Attribute
    {
        public ImplementationForAttribute(Type serviceType) => ServiceType = serviceType;

        public Type ServiceType { get; }
    }

    /// <summary>
    /// The source file belongs to the given document at the given revision.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public sealed class SourceCodeFileAttribute : Attribute
    {
        public SourceCodeFileAttribute(string document, string revision)
        {
            Document = document;
            Revision = revision;
        }

        public string Document { get; }

        public string Revision { get; }
    }
}
