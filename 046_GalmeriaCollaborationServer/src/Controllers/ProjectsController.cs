/*
 * Lists and creates projects under api/projects through the shared concurrent projects provider.
 * GET returns the project names as JSON, and POST creates a project from the name in the query
 * string.
 */
using Galmeria.Collaboration.ServerDataProvider;
using Galmeria.Collaboration.Server.Shared;
using Galmeria.Collaboration.Server.Shared.Resources;
using Microsoft.AspNetCore.Mvc;

namespace Galmeria.Collaboration.Server.Controllers;

[Route("api/[controller]")]
[ApiController]
public sealed class ProjectsController : ControllerBase
{
    private readonly IConcurrentProjectsProvider _concurrentProjectsProvider;

    public ProjectsController(IConcurrentProjectsProvider concurrentProjectsProvider)
    {
        Guard.ThrowIf.Argument.IsNull(concurrentProjectsProvider);

        _concurrentProjectsProvider = concurrentProjectsProvider;
    }

    [HttpGet]
    [Produces("application/json")]
    [ProducesResponseType(typeof(IEnumerable<string>), 200)]
    public IEnumerable<string> Get()
    {
        return _concurrentProjectsProvider.GetProjectsList();
    }

    [HttpPost]
    [ProducesResponseType(typeof(void), 200)]
    [ProducesResponseType(typeof(ApiErrorDescription), 400)]
    public IActionResult Post([FromQuery] string name)
    {
        Guard.ThrowIf.Argument.IsNull(name);

        // When CreateProject returns false, its error text becomes the 400 body; the error is
        // assumed to be set on that path.
        if (!_concurrentProjectsProvider.CreateProject(name, out var error))
            return BadRequest(new ApiErrorDescription(error!));

        return Ok();
    }
}
