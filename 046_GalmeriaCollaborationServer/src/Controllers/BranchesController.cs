/*
 * Serves branch data for one project at a time under api/branches. GET returns the project's
 * branches and POST adds a batch to them, both in the application/cwdatastream format. Each action
 * first resolves the project name to its version-control provider through the shared concurrent
 * projects provider, and answers 404 with an error description when the name is unknown.
 */
using Galmeria.Collaboration.ServerDataProvider;
using Galmeria.Collaboration.Server.Shared;
using Galmeria.Collaboration.Server.Shared.Resources;
using Galmeria.Collaboration.VCS;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;

namespace Galmeria.Collaboration.Server.Controllers;

[Route("api/[controller]")]
[ApiController]
public sealed class BranchesController : Controller
{
    private readonly IConcurrentProjectsProvider _concurrentProjectsProvider;

    public BranchesController(IConcurrentProjectsProvider concurrentProjectsProvider)
    {
        Guard.ThrowIf.Argument.IsNull(concurrentProjectsProvider);

        _concurrentProjectsProvider = concurrentProjectsProvider;
    }

    [HttpGet]
    [Produces("application/cwdatastream")]
    [ProducesResponseType(typeof(IReadOnlyList<Branch>), 200)]
    [ProducesResponseType(typeof(ApiErrorDescription), 404)]
    public IActionResult Get([FromQuery] string project)
    {
        Guard.ThrowIf.Argument.IsNull(project);

        // An unknown project stops here with 404, so the provider is only used for names the
        // projects provider recognises.
        if (!_concurrentProjectsProvider.TryGetProjectVCSProvider(project, out var provider))
            return NotFound(new ApiErrorDescription(Strings.UnknownProject(project)));

        return Ok(provider.GetBranches());
    }

    [HttpPost]
    [Consumes("application/cwdatastream")]
    [Produces("application/cwdatastream")]
    [ProducesResponseType(typeof(void), 200)]
    [ProducesResponseType(typeof(ApiErrorDescription), 404)]
    public IActionResult Post(
        [FromQuery] string project,
        [FromBody] IEnumerable<Branch> branches)
    {
        Guard.ThrowIf.Argument.IsNull(project);
        Guard.ThrowIf.Argument.IsNull(branches);

        if (!_concurrentProjectsProvider.TryGetProjectVCSProvider(project, out var provider))
            return NotFound(new ApiErrorDescription(Strings.UnknownProject(project)));

        // No result is checked here, so the reply is 200 whenever the project exists and the call
        // returns normally.
        provider.AddBranches(branches);

        return Ok();
    }
}
