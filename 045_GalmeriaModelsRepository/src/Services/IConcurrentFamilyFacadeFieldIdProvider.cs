/*
 * Maps a property accessor on a facade type to a DataValueFieldId, with one method each for
 * predefined, multiple and custom facades. Taking an Expression rather than a Func means the
 * accessor, such as x => x.Name, arrives as an expression tree that can be inspected rather than
 * run. Each method is constrained to its own facade interface.
 */
using System.Linq.Expressions;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.Services
{
    public interface IConcurrentFamilyFacadeFieldIdProvider
    {
        DataValueFieldId FromPredefinedFacade<TFacade, TProperty>(Expression<Func<TFacade, TProperty>> accessor)
                                                                    where TFacade : IPredefinedFamilyFacade;

        DataValueFieldId FromMultipleFacade<TFacade, TProperty>(Expression<Func<TFacade, TProperty>> accessor)
                                                                    where TFacade : IMultipleFamilyFacade;

        DataValueFieldId FromCustomFacade<TFacade, TProperty>(Expression<Func<TFacade, TProperty>> accessor)
                                                                where TFacade : ICustomFamilyFacade;
    }
}
