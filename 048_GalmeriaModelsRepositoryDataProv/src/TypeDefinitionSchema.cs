/*
 * Looks up type definitions by id or by CLR type. TryGetTypeDefinition reports a missing type by
 * returning false, with the out value then possibly null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.ModelsRepository.DataProvider
{
    public interface IConcurrentTypeDefinitionSchema
    {
        ITypeDefinition GetTypeDefinition(TypeDefinitionId typeDefinitionId);

        ITypeDefinition GetTypeDefinition(Type type);

        bool TryGetTypeDefinition(Type type, [MaybeNullWhen(false)] out ITypeDefinition typeDefinition);

        ConstantList<ITypeDefinition> TypeDefinitions { get; }
    }

    public interface IConcurrentEditableTypeDefinitionProvider
    {
        /// <summary>
        /// The editable provider exposes only a read-only list, without lookups.
        /// </summary>
        IReadOnlyList<ITypeDefinition> TypeDefinitions { get; }
    }
}
