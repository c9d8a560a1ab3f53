/*
 * Holds a left and a right path of commits, each set once through an init accessor that runs a
 * null guard before storing; a default instance still has both paths null.
 */
using System.Collections.Generic;
using Galmeria.Collaboration.VCS;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.Commits;

internal readonly struct CommitPaths
{
    private readonly IReadOnlyList<Commit> _leftPath;
    private readonly IReadOnlyList<Commit> _rightPath;

    public IReadOnlyList<Commit> LeftPath
    {
        get => _leftPath;
        init
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            _leftPath = value;
        }
    }

    public IReadOnlyList<Commit> RightPath
    {
        get => _rightPath;
        init
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            _rightPath = value;
        }
    }
}
