/*
 * Takes the roots of the conflict trees and returns a reimport strategy map, or null.
 */
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.Cloning.Data;

public interface IReimportStrategyRequester
{
    ReimportStrategyMap? TryRequestReimportStrategyMap(ConstantList<ImportedObjectRelationsTreeNodeWithConflicts> roots);
}
