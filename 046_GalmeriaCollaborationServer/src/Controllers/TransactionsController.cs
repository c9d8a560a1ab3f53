/*
 * Reads and stores transactions for a project under api/transactions. GET fetches transactions by
 * their Guid ids, GetSizes reports each one's serialized size, and POST stores a batch. Every
 * action resolves the project through the shared concurrent projects provider first and answers
 * 404 for an unknown name. Both reads also answer 404 with the provider's error as soon as any
 * requested id is missing.
 */
using Galmeria.Collaboration.ServerDataProvider;
using Galmeria.Collaboration.Server.Shared;
using Galmeria.Collaboration.Server.Shared.Resources;
using Galmeria.Collaboration.VCS;
using Microsoft.AspNetCore.Mvc;

namespace Galmeria.Collaboration.Server.Controllers;

[Route("api/[controller]")]
[ApiController]
public sealed class TransactionsController : Controller
{
    private readonly IConcurrentProjectsProvider _concurrentProjectsProvider;

    public TransactionsController(IConcurrentProjectsProvider concurrentProjectsProvider)
    {
        Guard.ThrowIf.Argument.IsNull(concurrentProjectsProvider);

        _concurrentProjectsProvider = concurrentProjectsProvider;
    }

    [HttpGet]
    [Produces("application/cwdatastream")]
    [ProducesResponseType(typeof(ActionResult<IEnumerable<Transaction>>), 200)]
    [ProducesResponseType(typeof(ApiErrorDescription), 404)]
    public IActionResult Get([FromQuery] string project, [FromQuery] IEnumerable<Guid> ids)
    {
        Guard.ThrowIf.Argument.IsNull(project);
        Guard.ThrowIf.Argument.IsNull(ids);

        if (!_concurrentProjectsProvider.TryGetProjectVCSProvider(project, out var provider))
            return NotFound(new ApiErrorDescription(Strings.UnknownProject(project)));

        // Each Guid from the query is wrapped as a TransactionId; the Select is lazy, so the
        // wrapping happens as the loop walks it.
        IEnumerable<TransactionId> transactionIds = ids.Select(id => new TransactionId(id));

        var transactions = new List<Transaction>();

        // Lookups run in request order and stop at the first failure. For ids a, b, c with b
        // unknown, a is fetched, b ends the request with 404, and nothing is returned for a or c.
        foreach (var transactionId in transactionIds)
        {
            if (!provider.TryGetTransaction(transactionId, out var transaction, out var error))
                return NotFound(new ApiErrorDescription(error!));

            transactions.Add(transaction);
        }

        return Ok(transactions);
    }

    /// <summary>
    /// No Produces attribute is set and the datastream formatter has no writer for long, so the
    /// size list goes to whichever other output formatter accepts it.
    /// </summary>
    [HttpGet]
    [Route("GetSizes")]
    [ProducesResponseType(typeof(ActionResult<IEnumerable<long>>), 200)]
    [ProducesResponseType(typeof(ApiErrorDescription), 404)]
    public IActionResult GetSizes([FromQuery] string project, [FromQuery] IEnumerable<Guid> ids)
    {
        Guard.ThrowIf.Argument.IsNull(project);
        Guard.ThrowIf.Argument.IsNull(ids);

        if (!_concurrentProjectsProvider.TryGetProjectVCSProvider(project, out var provider))
            return NotFound(new ApiErrorDescription(Strings.UnknownProject(project)));

        IEnumerable<TransactionId> transactionIds = ids.Select(id => new TransactionId(id));

        var sizes = new List<long>();

        foreach (var transactionId in transactionIds)
        {
            if (!provider.TryGetTransactionSerializedSize(transactionId, out var size, out var error))
                return NotFound(new ApiErrorDescription(error!));

            // A successful lookup leaves size set, so the nullable value is unwrapped; sizes keep
            // the order of the requested ids.
            sizes.Add(size!.Value);
        }

        return Ok(sizes);
    }

    [HttpPost]
    [Consumes("application/cwdatastream")]
    [Produces("application/cwdatastream")]
    [ProducesResponseType(typeof(void), 200)]
    [ProducesResponseType(typeof(ApiErrorDescription), 404)]
    public IActionResult Post(
        [FromQuery] string project,
        [FromBody] IEnumerable<Transaction> transactions)
    {
        Guard.ThrowIf.Argument.IsNull(project);
        Guard.ThrowIf.Argument.IsNull(transactions);

        if (!_concurrentProjectsProvider.TryGetProjectVCSProvider(project, out var provider))
            return NotFound(new ApiErrorDescription(Strings.UnknownProject(project)));

        // The batch is copied to an array before it reaches the provider. No outcome is checked,
        // so a found project gets 200 unless the call throws.
        provider.AddTransactions(transactions.ToArray());

        return Ok();
    }
}
