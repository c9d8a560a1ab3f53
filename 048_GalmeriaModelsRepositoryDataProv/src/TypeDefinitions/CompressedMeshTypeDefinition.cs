/*
 * Describes CompressedMesh as a field type. Among the definitions shown, it is the only one barred
 * from custom families.
 */
using Galmeria.Mesh;
using Galmeria.MeshCompression;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using System;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
#pragma warning disable RCS1175

    internal sealed class
    CompressedMeshTypeDefinition : ITypeDefinition
#pragma warning restore RCS1175
{
    public Type ValueType => typeof(CompressedMesh);

    public string LocalizedName => Resources.Strings.Mesh;

    /// <summary>
    /// These members are expression-bodied, so each read builds a new DtoMeshConverter or
    /// TypeDefinitionId instead of reusing one instance.
    /// </summary>
    public IDtoConverter DtoConverter => new DtoMeshConverter();

    public TypeDefinitionId TypeDefinitionId =>
        new TypeDefinitionId(new Guid("b93e2890-99cb-4234-bbda-40c1a0430369"));

    public bool CanUseInCustomFamilies => false;

    public IDataField CreateField()
    {
        // A new field holds the empty mesh after it has been run through MeshCompressor.
        return new DataField<CompressedMesh>(MeshCompressor.ToCompressedMesh(Galmeria.Mesh.Mesh.Empty));
    }
}
