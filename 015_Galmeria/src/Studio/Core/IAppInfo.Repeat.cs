/*
 * Settable product details: company, name, version, description and two support contact strings.
 */
using System;

namespace Galmeria.Studio.Core
{
	public interface IAppInfo
	{
		string Company { get; set; }
		string Name { get; set; }
		string Version { get; set; }
		string Description { get; set; }
		string SupportEmail { get; set; }
		string SupportInet { get; set; }
	}
}
