/*
 * Family initialized from a predefined description. It yields facade setters in several modes,
 * along with typed and read-only views.
 */
namespace Galmeria.ModelsRepository.PredefinedFamilies
{
    using System.Collections.Generic;
    using Families;
    using Objects;
    using DataProvider;
    using ProductDescriptionDeclarations;

    public interface IPredefinedFamily : IFamily<IPredefinedFamilyDescription>
    {
        IPredefinedFamilyDescription PredefinedFamilyDescription { get;}

        /// <summary>
        /// ignoreLocks defaults to false; the transient form takes no such flag.
        /// </summary>
        IFamilyFacadePropertiesSetter<TFacade> AsEditable<TFacade>(bool ignoreLocks = false) where TFacade : class, IPredefinedFamilyFacade;

        IFamilyFacadePropertiesSetter<TFacade> AsTransientEditable<TFacade>() where TFacade : class, IPredefinedFamilyFacade;

        /// <summary>
        /// Takes a set of DataFieldIds to edit.
        /// </summary>
        IFamilyFacadePropertiesSetter<TFacade> AsPartialEditable<TFacade>(ISet<DataFieldId> editableFields)
            where TFacade : class, IPredefinedFamilyFacade;

        /// <summary>
        /// Returns the concrete PredefinedFamily&lt;TFacade&gt; class rather than an interface.
        /// </summary>
        PredefinedFamily<TFacade> AsPredefined<TFacade>()
            where TFacade : class, IPredefinedFamilyFacade;

        IReadOnlyPredefinedFamily AsReadOnly();
    }
}
