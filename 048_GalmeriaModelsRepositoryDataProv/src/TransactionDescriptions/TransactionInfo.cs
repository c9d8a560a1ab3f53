namespace Galmeria.ModelsRepository.DataProvider.TransactionDescriptions;

/// <summary>
/// Represents information about a model data transaction.
/// </summary>
public readonly struct TransactionInfo
{
    /// <summary>
    /// Initializes a new instance of the <see cref="TransactionInfo"/> struct.
    /// </summary>
    /// <param name="description">The transaction description.</param>
    /// <param name="mode">The transaction mode.</param>
    public TransactionInfo(TransactionDescription description, TransactionMode mode)
    {
        // Pairs a transaction's description with its mode; as a readonly struct, a default
        // instance carries default values for both.
        Description = description;
        Mode = mode;
    }

    /// <summary>
    /// Gets the transaction description.
    /// </summary>
    public TransactionDescription Description { get; }

    /// <summary>
    /// Gets the transaction mode.
    /// </summary>
    public TransactionMode Mode { get; }
}
