/*
 * Holds the dependency ids of one evaluation in one of three shapes. The shapes are direct field
 * ids only, indirect field ids only, or indirect ids paired with the direct ids they were
 * converted to. Each constructor fixes the shape in _kind, and the getters switch on it to decide
 * what a caller may see. A default instance keeps _kind at None, fails IsValid and makes every
 * getter throw. Callers check IsValid first, then read direct ids through one of the two getters
 * or indirect ids through TryGetIndirectDependencies.
 */
using System.Collections.Immutable;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Common.CodeConventions.Attributes;

namespace Galmeria.ModelsRepository.DataProvider;

[StructShouldBeCheckedBeforeUse(nameof(IsValid))]
public readonly struct DependencyIdsList
{
    private readonly ConstantList<InstanceFieldId>         _directDependencies;
    private readonly ConstantList<IndirectInstanceFieldId> _indirectDependencies;
    /// <summary>
    /// Tag that says which list is meaningful; constructors set the unused list to Empty rather
    /// than leaving it default.
    /// </summary>
    private readonly DependenciesKind                      _kind;

    public DependencyIdsList(ConstantList<InstanceFieldId> directDependencies)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(directDependencies.IsValid, nameof(directDependencies));

        _directDependencies   = directDependencies;
        _indirectDependencies = ConstantList<IndirectInstanceFieldId>.Empty;
        _kind                 = DependenciesKind.Direct;
    }


    public DependencyIdsList(ConstantList<IndirectInstanceFieldId> indirectDependencies)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(indirectDependencies.IsValid, nameof(indirectDependencies));
        _directDependencies   = ConstantList<InstanceFieldId>.Empty;
        _indirectDependencies = indirectDependencies;
        _kind                 = DependenciesKind.Indirect;
    }

    public DependencyIdsList(ConstantList<IndirectInstanceFieldId> indirectDependencies,
                             ConstantList<InstanceFieldId>         directDependencies)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(directDependencies.IsValid, nameof(directDependencies));
        Guard.ThrowIf.Argument.IsStructNotInitialized(indirectDependencies.IsValid, nameof(indirectDependencies));
        // The two lists must have the same length; for example, 3 indirect ids with 2 direct ids
        // throw here before any field is set.
        Guard.ThrowIf.Invariant.Failed(directDependencies.Count == indirectDependencies.Count,
                                       "Direct and indirect dependencies count must be equal");
        _indirectDependencies = indirectDependencies;
        _directDependencies   = directDependencies;
        _kind                 = DependenciesKind.IndirectConvertedToDirect;
    }


    public bool IsValid
        => _kind != DependenciesKind.None;

    /// <summary>
    /// Returns the direct list for Direct, and for IndirectConvertedToDirect only when
    /// allowConvertedFromIndirect is true. Indirect, None, and a converted list with the flag false
    /// all throw ArgumentOutOfRangeException.
    /// </summary>
    public ConstantList<InstanceFieldId> GetDirectDependenciesOrThrow(bool allowConvertedFromIndirect)
    {
        return _kind switch
               {
                   DependenciesKind.Direct                   => _directDependencies,
                   DependenciesKind.IndirectConvertedToDirect
                       when allowConvertedFromIndirect       => _directDependencies,
                   _                                         => throw new ArgumentOutOfRangeException(nameof(_kind), _kind, null)
               };
    }

    /// <summary>
    /// Same choice as GetDirectDependenciesOrThrow, but Indirect, and a converted list with the
    /// flag false, give Empty instead of throwing. Only a default (None) instance throws.
    /// </summary>
    public ConstantList<InstanceFieldId> GetDirectDependenciesOrEmpty(bool allowConvertedFromIndirect)
    {
        ConstantList<InstanceFieldId> result = _kind switch
                                               {
                                                   DependenciesKind.Direct => _directDependencies,
                                                   DependenciesKind.IndirectConvertedToDirect => allowConvertedFromIndirect
                                                                                                     ? _directDependencies
                                                                                                     : ConstantList<InstanceFieldId>.Empty,
                                                   DependenciesKind.Indirect => ConstantList<InstanceFieldId>.Empty,
                                                   _ => throw new ArgumentOutOfRangeException(nameof(_kind), _kind, null)
                                               };
        return result;
    }



    /// <summary>
    /// The out list is assigned before the switch. For Direct it therefore holds the Empty list set
    /// by that constructor while the method returns false. Indirect and converted kinds return
    /// true, and None throws.
    /// </summary>
    public bool TryGetIndirectDependencies(out ConstantList<IndirectInstanceFieldId> indirectDependencies)
    {
        indirectDependencies = _indirectDependencies;
        bool result = _kind switch
                      {
                          DependenciesKind.Indirect                 => true,
                          DependenciesKind.IndirectConvertedToDirect => true,
                          DependenciesKind.Direct                    => false,
                          _                                          => throw new ArgumentOutOfRangeException(nameof(_kind), _kind, null)
                      };

        return result;
    }

    private enum DependenciesKind
    {
        /// <summary>
        /// Kind of a default-constructed struct; IsValid depends on no constructor ever assigning
        /// it.
        /// </summary>
        None,
        Direct,
        Indirect,
        IndirectConvertedToDirect
    }
}
