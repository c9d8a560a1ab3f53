/*
 * Reflection over a type member, limited to MemberInfo, with the BindingFlags used to find
 * members.
 */
using System.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.Reflection {
    public interface ITypeMemberReflection<T> : IReflection<T> where T : MemberInfo {
        BindingFlags Binding { get; set; }
    }
}
