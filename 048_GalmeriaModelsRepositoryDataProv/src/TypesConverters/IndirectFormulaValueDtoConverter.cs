/*
 * Converts an IndirectFormulaValue to a DtoIndirectFormulaValue built from its parameters and
 * expression. It restores the value from a DTO only once both fields are known to be set.
 */
using Galmeria.ModelsRepository.DataProvider.EvaluableFields;
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class IndirectFormulaValueDtoConverter<TItem> : DtoConverter<IndirectFormulaValue<TItem>,
        DtoIndirectFormulaValue>
    {
        public override DtoIndirectFormulaValue ToDto(IndirectFormulaValue<TItem> objInstance)
        {
            Guard.ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));

            return new DtoIndirectFormulaValue(objInstance.Parameters, objInstance.Expression);
        }

        public override IndirectFormulaValue<TItem> FromDto(DtoIndirectFormulaValue dtoObject)
        {
            Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));

            // A DTO with an unset member throws DtoWasNotInitException whose message names that
            // member. The instance ids are tested before the expression, so when both are missing
            // the ids are reported.
            if (dtoObject.DtoInstanceIds is null)
            {
                throw new DtoWasNotInitException(
                    $"{nameof(DtoIndirectFormulaValue)}.{nameof(DtoIndirectFormulaValue.DtoInstanceIds)}");
            }

            if (dtoObject.Expression is null)
            {
                throw new DtoWasNotInitException(
                    $"{nameof(DtoIndirectFormulaValue)}.{nameof(DtoIndirectFormulaValue.Expression)}");
            }


            // Each DTO id is turned back with its own FromDto, and the constant list of results
            // becomes the parameters of the rebuilt value.
            return new IndirectFormulaValue<TItem>(
                dtoObject.DtoInstanceIds.ToConstantList(dto => dto.FromDto()),
                dtoObject.Expression);
        }
    }
}
