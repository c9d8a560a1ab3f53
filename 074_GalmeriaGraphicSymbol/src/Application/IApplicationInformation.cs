namespace Galmeria.Application;

/// <summary>
/// What the platform knows of the running application; only the member its callers use.
/// </summary>
public interface IApplicationInformation
{
    /// <summary>
    /// The application's folder under the user's local application data.
    /// </summary>
    string LocalAppDataFolder { get; }
}
