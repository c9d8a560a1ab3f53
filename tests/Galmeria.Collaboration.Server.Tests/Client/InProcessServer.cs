using System.Globalization;
using Galmeria.Collaboration.ServerDataProvider;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Galmeria.Collaboration.Server.Tests.Client;

/// <summary>
/// The collaboration server (046) through its own Startup on Kestrel at 127.0.0.1 (a free port), over a data
/// folder of its own: the clients reach it with their own HttpClient, as they reach a running server.
/// </summary>
public sealed class InProcessServer : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "galmeria-server-" + Guid.NewGuid().ToString("N"));
    private readonly CultureInfo? _defaultCulture = CultureInfo.DefaultThreadCurrentCulture;
    private readonly CultureInfo? _defaultUICulture = CultureInfo.DefaultThreadCurrentUICulture;
    private readonly IWebHost _host;

    public InProcessServer()
    {
        var settings = new Dictionary<string, string?>
        {
            ["PreferredCulture"] = CultureInfo.CurrentCulture.Name,
            [DataFolderManager.DataFolderKey] = _dataFolder
        };
        _host = new WebHostBuilder()
            .UseKestrel()
            .UseUrls("http://127.0.0.1:0")
            .ConfigureAppConfiguration(configuration => configuration.AddInMemoryCollection(settings))
            .UseStartup<Startup>()
            .Build();
        _host.Start();
        Url = _host.ServerFeatures.Get<IServerAddressesFeature>()!.Addresses.Single();
    }

    public string Url { get; }

    public T Service<T>() where T : notnull => _host.Services.GetRequiredService<T>();

    public void Dispose()
    {
        _host.Dispose();
        CultureInfo.DefaultThreadCurrentCulture = _defaultCulture;
        CultureInfo.DefaultThreadCurrentUICulture = _defaultUICulture;
        Directory.Delete(_dataFolder, true);
    }
}
