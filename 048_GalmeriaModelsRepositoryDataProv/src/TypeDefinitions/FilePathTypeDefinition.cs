/*
 * Registers the FilePath value object under a fixed type id, converted by FilePathConverter and
 * usable in custom families.
 */
using System;
using Galmeria.CommonValueObjects;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class FilePathTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(FilePath);

    public string LocalizedName { get; } = Strings.FilePath;

    public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("0192A46F-A34B-4845-B483-4D1EEF19FFC4"));

    public IDtoConverter DtoConverter { get; } = new FilePathConverter();

    public bool CanUseInCustomFamilies => true;

    public IDataField CreateField()
    {
        // A new field starts with FilePath.Empty rather than any real path.
        return new DataField<FilePath>(FilePath.Empty);
    }
}
