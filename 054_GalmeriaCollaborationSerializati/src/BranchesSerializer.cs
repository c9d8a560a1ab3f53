/*
 * Writes a Branch to a data stream as its id followed by its name. Deserialize reads the two
 * values back in that same order to rebuild the Branch.
 */
using Galmeria.Collaboration.VCS;
using Galmeria.Collaboration.VCS.Extensions;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.DataStream;
using Guard;
using Galmeria.Common.Logging;

namespace Galmeria.Collaboration.Serialization;

[InstancePerRequest(typeof(IDataProviderLifetimeTag))]
internal sealed class BranchesSerializer: IBranchesSerializer
{
    /// <inheritdoc/>
    public void Serialize(
        IDataStream dataStream,
        Branch      branch)
    {
        ThrowIf.Argument.IsNull(dataStream);
        ThrowIf.Argument.IsNull(branch);
        dataStream.SerializeBranchId(branch.Id);
        dataStream.SerializeString(branch.BranchName);
    }

    /// <inheritdoc/>
    public Branch Deserialize(IDataStream dataStream)
    {
        ThrowIf.Argument.IsNull(dataStream);
        // Reads must mirror Serialize exactly, id first and then name, because the stream carries
        // no field tags; swapping the order on either side misaligns every later read.
        var branchId   = dataStream.DeserializeBranchId();
        var branchName = dataStream.DeserializeString();
        // The ! only silences the nullable warning, so whatever DeserializeString returns, null
        // included, is handed to the Branch constructor as is.
        return new Branch(branchId, branchName!);
    }
}
