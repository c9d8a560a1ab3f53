/*
 * Converts a FormulaValue to a DtoFormulaValue that holds its dependencies and expression. It
 * rebuilds a FormulaValue from a DTO only after checking that both parts were set.
 */
using Galmeria.ModelsRepository.DataProvider.EvaluableFields;
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class FormulaValueDtoConverter<TItem> : DtoConverter<FormulaValue<TItem>, DtoFormulaValue>
    {
        public override DtoFormulaValue ToDto(FormulaValue<TItem> objInstance)
        {
            Guard.ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));


            return new DtoFormulaValue(objInstance.Dependencies, objInstance.Expression);
        }

        public override FormulaValue<TItem> FromDto(DtoFormulaValue dtoObject)
        {
            Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));

            // The ids are checked before the expression, so a DTO missing both raises
            // DtoWasNotInitException naming DtoFormulaValue.DtoInstanceFieldIds.
            if (dtoObject.DtoInstanceFieldIds is null)
            {
                throw new DtoWasNotInitException(
                    $"{nameof(DtoFormulaValue)}.{nameof(DtoFormulaValue.DtoInstanceFieldIds)}");
            }

            if (dtoObject.Expression is null)
            {
                throw new DtoWasNotInitException(
                    $"{nameof(DtoFormulaValue)}.{nameof(DtoFormulaValue.Expression)}");
            }


            // The FromDto of each stored id converts it back, and the results are collected into a
            // constant list that serves as the dependencies.
            return new FormulaValue<TItem>(dtoObject.DtoInstanceFieldIds.ToConstantList(item => item.FromDto()), dtoObject.Expression);
        }
    }
}
