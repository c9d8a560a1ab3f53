/*
 * Starts the ASP.NET Core web host with Startup and Kestrel, and turns data-folder configuration
 * errors and port-in-use failures into a red console message instead of an unhandled exception.
 */
using Galmeria.Scaffolding;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Connections;
using System;
using Galmeria.Collaboration.ServerDataProvider;
using System.IO;

namespace Galmeria.Collaboration.Server;

public sealed class Program
{
	public static void Main(string[] args)
	{
		Guard.ThrowIf.Argument.IsNull(args);

		try
		{
			CreateWebHostBuilder(args).Build().Run();
		}
		catch (DataFolderException exception)
		{
			WriteConfigErrorToConsole(exception.Message);
		}
		catch (IOException exception) when (exception.InnerException is AddressInUseException addressInUseException)
		{
			WriteConfigErrorToConsole(addressInUseException.Message);
		}
	}

	private static IWebHostBuilder CreateWebHostBuilder(string[] args)
	{
		return WebHost
			.CreateDefaultBuilder(args)
			.UseStartup<Startup>()
			.UseKestrel(options =>
			{
				// Null removes Kestrel's request body size limit.
				options.Limits.MaxRequestBodySize = null;
			});
	}

	private static void WriteConfigErrorToConsole(string message)
	{
		Console.ForegroundColor = ConsoleColor.Red;
		Console.WriteLine("ERROR: " + message);
		Console.WriteLine("Please check the appsettings.json file.");
		Console.WriteLine();
		Console.ResetColor();
		// With redirected input there is no keyboard to wait on, so the key prompt is skipped.
		if (Console.IsInputRedirected)
			return;

		Console.WriteLine("Press any key to continue...");
		Console.ReadKey();
	}
}
