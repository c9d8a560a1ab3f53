/*
 * Copies or sets the current system selection stored in the transient ICurrentSystemSelection
 * family of product instances. The overloads that take write access resolve the IDs first and do
 * nothing when an object is missing. The object overload reads the source's system ID through
 * GetSystemId and then either clears or sets the target's SystemId, editing through the
 * lock-ignoring editable facade.
 */
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Products;
using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ModelsRepository.Utils
{
    public static class CurrentSystemHelper
    {
        public static void ApplySystemFromSource(RepositoryWriteAccess writeAccess, ProductInstanceId targetId, InstanceId sourceId)
        {
            // A missing source or a missing target makes the call a silent no-op.
            if (!writeAccess.TryGetFamilyComposition(sourceId, out var source) ||
                !writeAccess.TryGetProductInstance(targetId, out var target))
            {
                return;
            }

            ApplySystemFromSource(target, source);
        }

        public static void ApplySystemFromSource(IProductInstance target, IFamilyComposition source)
        {
            Guard.ThrowIf.Argument.IsNull(target);
            Guard.ThrowIf.Argument.IsNull(source);

            var sourceSystemId = GetSystemId(source);

            // An empty source ID clears the target's value instead of storing Empty, so a source
            // without a system leaves the target with no value set.
            if (sourceSystemId.Equals(RepositoryObjectId.Empty))
            {
                target.GetTransientFamilyEvenIfNotAttached<ICurrentSystemSelection>()
                    .EditableFacadeWithLockIgnoring().ClearValue(s => s.SystemId);
            }
            else
            {
                target.GetTransientFamilyEvenIfNotAttached<ICurrentSystemSelection>()
                    .EditableFacadeWithLockIgnoring().SetProperty(f => f.SystemId, sourceSystemId);
            }
        }

        private static RepositoryObjectId GetSystemId(IFamilyComposition source)
        {
            // A predefined facade on the source takes precedence over any transient family.
            if (source.TryGetPredefinedFacade<ICurrentSystemSelection>(out var currentSystemSelection))
            {
                return currentSystemSelection.SystemId;
            }

            if (source is IProductInstance sourceProduct)
            {
                // The transient family is attached only to read its value and is removed right
                // after. The removal happens even if the family was already attached before this
                // call.
                var systemId = sourceProduct.GetOrAttachTransientFamily<ICurrentSystemSelection>().Facade().SystemId;
                sourceProduct.RemoveTransientFamily<ICurrentSystemSelection>();

                return systemId;
            }

            return RepositoryObjectId.Empty;
        }

        public static void SetSystem(RepositoryWriteAccess writeAccess, ProductInstanceId productInstanceId, RepositoryObjectId systemId)
        {
            Guard.ThrowIf.Argument.IsNull(systemId);

            if (!writeAccess.TryGetProductInstance(productInstanceId, out var product))
            {
                return;
            }

            product.GetTransientFamilyEvenIfNotAttached<ICurrentSystemSelection>()
                .EditableFacadeWithLockIgnoring().SetProperty(f => f.SystemId, systemId);
        }
    }
}
