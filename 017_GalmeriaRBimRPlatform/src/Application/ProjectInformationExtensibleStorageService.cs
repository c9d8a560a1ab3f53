/*
 * Narrows the element-based storage service to the document's project information element. Both
 * Load and Save find that element by filtering on the built-in ProjectInformation category and
 * taking the first match. They fail through the guard if there is no match, then delegate to the
 * base overloads, so the same schema and JSON settings apply.
 */
using System.Linq;
using Galmeria.RBim.RPlatform.Exceptions;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RBim.RPlatform.Application
{
    /// <summary>
    /// Сервис для работы с Extensible Storage информации о проекте.
    /// </summary>
    public abstract class ProjectInformationExtensibleStorageService<T> : ElementExtensibleStorageService<T>
        where T : class, new()
    {
        /// <summary>
        /// The default constructor keeps type names out of the serialized JSON.
        /// </summary>
        protected ProjectInformationExtensibleStorageService()
        { }

        /// <summary>
        /// Passing settings turns on type-name handling through the given binder, as set up in the
        /// base constructor.
        /// </summary>
        protected ProjectInformationExtensibleStorageService(ExtensibleStorageServiceSettings settings) : base(settings)
        { }

        /// <summary>
        /// Загрузить данные расширяемого хранилища из информации о проекте.
        /// </summary>
        /// <param name="document">Документ.</param>
        public virtual T Load(IRevitDocument document)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));

            var projectInformation = document.Filter.GetElementByCategory(
                document.Application.BuiltInCategories.ProjectInformation).FirstOrDefault();
            // The guard reports a missing element under the name projectInformation.
            Guard.ThrowIf.Argument.IsNull(projectInformation, "projectInformation");

            return Load(document, projectInformation);
        }

        /// <summary>
        /// Сохранить данные расширяемого хранилища в информации о проекте.
        /// </summary>
        public void Save(IRevitDocument document, T retainedData)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(retainedData, nameof(retainedData));

            var projectInfo = document.Filter.GetElementByCategory(
                document.Application.BuiltInCategories.ProjectInformation).FirstOrDefault();
            Guard.ThrowIf.Argument.IsNull(projectInfo, nameof(projectInfo));

            Save(document, projectInfo, retainedData);
        }
    }
}
