/*
 * Declares read-only strings for install, user data, XML, database and menu paths, plus version
 * and application name.
 */
using System;
using Galmeria.Utils;
using Galmeria.Acad;

namespace Galmeria.Acad
{
	public interface IGlobVarsService
	{
		string InstallPath {get;}
		string UserDataPath {get;}
		string UgoRootPath {get;}
		string XmlPath {get;}
		string DbFilePath {get;}
		string MenuPath{get;}
		string Version {get;}
		string ApplicationName {get;}
    };
}
