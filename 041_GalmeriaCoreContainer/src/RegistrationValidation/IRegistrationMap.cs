/*
 * Registration lookup for validators; TryGetRegistrationFor returns false, leaving its out value
 * possibly null, when no registration exists.
 */
using System.Diagnostics.CodeAnalysis;

using Galmeria.Container;

namespace Galmeria.Core.Container.RegistrationValidation
{

public interface IRegistrationMap
{
    IReadOnlyList<IRegistrationInfo> RegistrationInfos { get; }
    IReadOnlyDictionary<Type, IReadOnlyList<Type>> DerivedTypesMap { get; }

    bool TryGetRegistrationFor(Type type,
        [MaybeNullWhen(false)] out IRegistrationInfo registrationInfo);
}
}
