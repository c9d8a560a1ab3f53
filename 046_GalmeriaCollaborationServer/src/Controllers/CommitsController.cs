/*
 * Serves commit history for a project under api/commits. GET returns the project's commits and
 * POST submits new ones, which the project's provider may refuse. Both actions look the project up
 * through the shared concurrent projects provider and answer 404 when the name is unknown. A
 * refused POST becomes a 400 carrying the provider's error text.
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
public sealed class CommitsController : Controller
{
    private readonly IConcurrentProjectsProvider _concurrentProjectsProvider;

    public CommitsController(IConcurrentProjectsProvider concurrentProjectsProvider)
    {
        Guard.ThrowIf.Argument.IsNull(concurrentProjectsProvider);

        _concurrentProjectsProvider = concurrentProjectsProvider;
    }

    /// <summary>
    /// project has no binding attribute, but under ApiController a simple-typed parameter that is
    /// not in the route is bound from the query string, so it binds the same way as the POST's.
    /// </summary>
    [HttpGet]
    [Produces("application/cwdatastream")]
    [ProducesResponseType(typeof(IEnumerable<Commit>), 200)]
    [ProducesResponseType(typeof(ApiErrorDescription), 404)]
    public IActionResult Get(string project)
    {
        Guard.ThrowIf.Argument.IsNull(project);

        if (!_concurrentProjectsProvider.TryGetProjectVCSProvider(project, out var provider))
            return NotFound(new ApiErrorDescription(Strings.UnknownProject(project)));

        return Ok(provider.GetCommits());
    }

    [HttpPost]
    [Consumes("application/cwdatastream")]
    [Produces("application/cwdatastream")]
    [ProducesResponseType(typeof(void), 200)]
    [ProducesResponseType(typeof(ApiErrorDescription), 400)]
    [ProducesResponseType(typeof(ApiErrorDescription), 404)]
    public IActionResult Post(
        [FromQuery] string project,
        [FromBody] IEnumerable<Commit> commits)
    {
        Guard.ThrowIf.Argument.IsNull(project);
        Guard.ThrowIf.Argument.IsNull(commits);

        if (!_concurrentProjectsProvider.TryGetProjectVCSProvider(project, out var provider))
            return NotFound(new ApiErrorDescription(Strings.UnknownProject(project)));

        // The body is materialised into a list before the provider checks it. When TryAddCommits
        // reports failure its error is expected to be set, and the null-forgiving operator relies
        // on that.
        if (!provider.TryAddCommits(commits.ToList(), out var error))
            return BadRequest(new ApiErrorDescription(error!));

        return Ok();
    }
}
