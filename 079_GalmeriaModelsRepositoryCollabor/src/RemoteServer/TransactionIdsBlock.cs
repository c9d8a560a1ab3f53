using Galmeria.Collaboration.VCS;
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.RemoteServer;

/// <summary>
/// Transaction ids downloaded from the server in one request.
/// </summary>
internal readonly record struct TransactionIdsBlock(ConstantList<TransactionId> Ids);

/// <summary>
/// Splits transaction ids into blocks of about <see cref="BlockSize"/> serialized bytes each.
/// </summary>
internal static class ConcurrentTransactionIdsBlockCreator
{
    public const long BlockSize = 4 * 1024 * 1024;

    public static ConstantList<TransactionIdsBlock> SplitToBlocks(IReadOnlyList<TransactionId> ids, IReadOnlyList<long> sizes)
    {
        Guard.ThrowIf.Argument.IsNull(sizes);
        Guard.ThrowIf.Precondition.Failed(ids.Count == sizes.Count);

        var blocks = new List<TransactionIdsBlock>();
        var block = new List<TransactionId>();
        long blockSize = 0;
        for (var i = 0; i < ids.Count; ++i)
        {
            // A block is closed before it would grow past the limit; a single large transaction gets its own block.
            if (block.Count > 0 && blockSize + sizes[i] > BlockSize)
            {
                blocks.Add(new TransactionIdsBlock(block.ToConstantList()));
                block = new List<TransactionId>();
                blockSize = 0;
            }

            block.Add(ids[i]);
            blockSize += sizes[i];
        }

        if (block.Count > 0)
            blocks.Add(new TransactionIdsBlock(block.ToConstantList()));

        return blocks.ToConstantList();
    }
}
