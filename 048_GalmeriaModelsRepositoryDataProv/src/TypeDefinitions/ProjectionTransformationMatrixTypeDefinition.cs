/*
 * Describes ProjectionTransformationMatrix as a data type that custom families cannot use. New
 * fields start at the identity matrix.
 */
using Galmeria.CommonValueObjects;
using Galmeria.Container;
using Galmeria.DataEnum;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;


namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
    internal sealed class ProjectionTransformationMatrixTypeDefinition : ITypeDefinition
    {
        public Type ValueType => typeof(ProjectionTransformationMatrix);
        /// <summary>
        /// This shares Strings.Matrix3D with TransformationMatrixTypeDefinition, so the two show
        /// the same name and are told apart only by ValueType and TypeDefinitionId.
        /// </summary>
        public string LocalizedName => Strings.Matrix3D;
        /// <summary>
        /// These members are expression-bodied, so each read builds a new converter and, below, a
        /// new id object wrapping the same GUID.
        /// </summary>
        public IDtoConverter DtoConverter => new DtoProjectionTransformationMatrixConverter();

        public TypeDefinitionId TypeDefinitionId =>
            new TypeDefinitionId(new Guid("302B53D5-067E-414E-AFBD-D908C1203566"));

        public bool CanUseInCustomFamilies => false;

        public IDataField CreateField() =>
            new DataField<ProjectionTransformationMatrix>(ProjectionTransformationMatrix.Identity);
    }
}
