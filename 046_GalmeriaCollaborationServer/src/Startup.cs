/*
 * Configures the collaboration web server in two phases that share state through fields.
 * ConfigureServices creates the data folder manager, instantiates every loaded custom registrator,
 * writes their registrations into the service collection and keeps the resulting auto-activation
 * actions. Configure later runs those actions on the application's provider, ties disposal of the
 * data folder manager to application stopping, and builds the middleware pipeline. The constructor
 * also sets the current and default cultures from the PreferredCulture setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Galmeria.Extensions;
using Galmeria.Scaffolding;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Galmeria.Container;
using Galmeria.Core.Container;
using Galmeria.Core.Container.Implementation;
using Galmeria.Collaboration.Server.Formatters;
using System.Globalization;
using Galmeria.Collaboration.ServerDataProvider;
using NJsonSchema;

namespace Galmeria.Collaboration.Server;

public sealed class Startup
{
	/// <summary>
	/// Filled by ConfigureServices and read by Configure; null means ConfigureServices has not run
	/// yet.
	/// </summary>
	private IReadOnlyList<Action<IServiceProvider>>? _configureActions;

	/// <summary>
	/// Kept so OnShutdown can dispose the same instance that was registered as a singleton.
	/// </summary>
	private DataFolderManager? _dataFolderManager;

	public Startup(IConfiguration configuration)
	{
		Guard.ThrowIf.Argument.IsNull(configuration);

		Configuration = configuration;


		var preferredCulture = configuration["PreferredCulture"];
		Guard.ThrowIf.Variable.IsNull(preferredCulture);

		Thread.CurrentThread.CurrentCulture = new CultureInfo(preferredCulture);
		Thread.CurrentThread.CurrentUICulture = new CultureInfo(preferredCulture);
		// Setting the defaults as well makes threads created later use this culture, not only the
		// startup thread.
		CultureInfo.DefaultThreadCurrentUICulture = Thread.CurrentThread.CurrentUICulture;
		CultureInfo.DefaultThreadCurrentCulture = Thread.CurrentThread.CurrentCulture;
	}

	public IConfiguration Configuration { get; }

	public void ConfigureServices(IServiceCollection services)
	{
		Guard.ThrowIf.Argument.IsNull(services);

		RegisterDataFolderManagerOrThrow(services);

		CollectServicesForRegistration(services);

		services.AddSingleton<DataStreamInputFormatter>();
		services.AddSingleton<DataStreamOutputFormatter>();

		// This provider is built from the registrations made so far, and the formatter instances
		// handed to MVC below are resolved from it.
		var serviceProvider = services.BuildServiceProvider();

		services.AddControllers(options =>
		{
			options.InputFormatters.Add(serviceProvider.GetService<DataStreamInputFormatter>()!);
			options.OutputFormatters.Add(serviceProvider.GetService<DataStreamOutputFormatter>()!);


		});

		services.AddRazorPages();

		// Register the Swagger services
		services.AddOpenApiDocument(s =>
		{
			s.SchemaSettings.SchemaType = SchemaType.Swagger2;
		});
	}

	public void Configure(IApplicationBuilder app, IWebHostEnvironment env, IServiceProvider services, IHostApplicationLifetime applicationLifetime)
	{
		Guard.ThrowIf.Argument.IsNull(applicationLifetime);
		Guard.ThrowIf.Argument.IsNull(services);
		Guard.ThrowIf.Argument.IsNull(env);
		Guard.ThrowIf.Argument.IsNull(app);

		// The data folder manager is disposed once the host begins stopping.
		applicationLifetime.ApplicationStopping.Register(OnShutdown);

		// Runs each auto-activation action against the application's provider, so AutoActivate
		// types are created before the pipeline is set up.
		RegisterCollectedServices(services);

		if (env.IsDevelopment())
		{
			app.UseDeveloperExceptionPage();
		}
		else
		{
			app.UseHsts();
		}

		// Register the Swagger generator and the Swagger UI middleware
		app.UseOpenApi();
		app.UseSwaggerUi();

		app.UseRouting();

		app.UseHttpsRedirection();

		app.UseEndpoints(endpoints =>
		{
			endpoints.MapControllers();
		});
	}

	private void RegisterDataFolderManagerOrThrow(IServiceCollection services)
	{
		_dataFolderManager = new DataFolderManager(Configuration);

		// The container does not dispose instances it did not create, which is why OnShutdown
		// disposes this one.
		services.AddSingleton<IDataFolderManager>(_dataFolderManager);
	}

	private void CollectServicesForRegistration(IServiceCollection services)
	{
		// Loading assemblies first ensures their types are present in the scan below.
		AssembliesLoader.LoadAll();

		var galmeriaTypesProvider = new GalmeriaTypesProvider();

		// Each type assignable to ICustomRegistrator<ILifetimeTag> is created through its
		// parameterless constructor, and the registrations of all of them are flattened into one
		// sequence.
		var registrations = from type in AppDomain.CurrentDomain.GetTypes()
							where typeof(ICustomRegistrator<ILifetimeTag>).IsAssignableFrom(type)
							select Activator.CreateInstance(type) into instance
							where instance is ICustomRegistrator<ILifetimeTag>
							from registration in ((ICustomRegistrator<ILifetimeTag>)instance).GetRegistrations(galmeriaTypesProvider)
							select registration;

		var factory = new ServiceCollectionRegistratorBuilderFactory(services);

		// The cast assumes Register returns the builder it obtained from this factory, and ToList
		// forces every registration to run now, while the service collection can still be changed.
		var buildActions = (from registration in registrations
			let builder = registration.Register(factory)
			let serviceProviderAction = ((ServiceCollectionRegistratorBuilder)builder).FinishRegistration()
			select serviceProviderAction).ToList();
		
		_configureActions = buildActions;
	}

	private void RegisterCollectedServices(IServiceProvider services)
	{
		if (_configureActions == null)
		{
			throw new InvalidOperationException("Call Configure without matching ConfigureServices");
		}

		foreach (var configureAction in _configureActions)
		{
			configureAction(services);
		}
	}

	private void OnShutdown()
	{
		_dataFolderManager?.Dispose();
	}
}
