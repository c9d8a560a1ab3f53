namespace Galmeria.ModelsRepository.SpaceModel.Product
{
    using global::Galmeria.Core.Container.Attributes;
    using global::Galmeria.Core.Container.LifetimeScopes;
    using global::Galmeria.ModelsRepository.CloneComparer;
    using global::Galmeria.ModelsRepository.Products;
    using global::Guard;

    /// <summary>
    /// Сравнение product для выявления изменения между двумя версиями.
    /// Наследник класса <see cref="ConcurrentObjectCloneComparer{T}"/>.
    /// Реализовано для избежания выявления изменения skeletonAlignment при сравнивании
    /// двух product.
    /// Компонент является singleton, и предназначен для диспетчеризации запросов сравнивания ReadOnlyProduct
    /// в ином потоке.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    public sealed class ConcurrentProductCloneComparer : ConcurrentObjectCloneComparer<IReadOnlyProduct>
    {
        /// <summary>
        /// Only model object ids are compared, so two versions of one product count as the same
        /// even when other data such as skeletonAlignment differs.
        /// </summary>
        protected override bool CompareObjects(IReadOnlyProduct sourceObject, IReadOnlyProduct destinationObject)
        {
            // Destination is checked before source, so with both null the exception names
            // destinationObject.
            Guard.ThrowIf.Argument.IsNull(destinationObject, nameof(destinationObject));
            Guard.ThrowIf.Argument.IsNull(sourceObject, nameof(sourceObject));

            // IGlobalId сравнивать не надо. Можно сделать, только не понятно - зачем?
            // Достаточно того, что будет сравниваться id объекта
            return sourceObject.Id.EqualsByModelObjectId(destinationObject.Id);
        }
    }
}
