// Stand-in for Autodesk's RevitAddInUtility.dll (ships with Revit, not available here): the types 042 calls.
// Installed products are not read from the registry: a test or host lists them in RevitProductUtility.InstalledProducts.
// RevitAddInManifest.SaveAs writes the .addin XML format Revit reads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.RevitAddIns
{
    public enum RevitVersion
    {
        Unknown,
        Revit2015,
        Revit2016,
        Revit2017,
        Revit2018,
        Revit2019,
        Revit2020,
        Revit2021,
        Revit2022,
        Revit2023,
        Revit2024
    }

    public class RevitProduct
    {
        /// <summary>Stand-in.</summary>
        public RevitProduct(RevitVersion version, string allUsersAddInFolder)
        {
            Version = version;
            AllUsersAddInFolder = allUsersAddInFolder;
        }

        public RevitVersion Version { get; }
        public string AllUsersAddInFolder { get; }
    }

    public static class RevitProductUtility
    {
        /// <summary>Stand-in: the Revit products taken as installed.</summary>
        public static List<RevitProduct> InstalledProducts { get; } = new List<RevitProduct>();

        public static List<RevitProduct> GetAllInstalledRevitProducts() => InstalledProducts.ToList();
    }

    public class RevitAddInApplication
    {
        public RevitAddInApplication(string name, string assembly, Guid addInId, string fullClassName, string vendorId)
        {
            Name = name;
            Assembly = assembly;
            AddInId = addInId;
            FullClassName = fullClassName;
            VendorId = vendorId;
        }

        public string Name { get; set; }
        public string Assembly { get; set; }
        public Guid AddInId { get; set; }
        public string FullClassName { get; set; }
        public string VendorId { get; set; }
    }

    public class RevitAddInApplicationList : List<RevitAddInApplication>
    {
    }

    public class RevitAddInManifest
    {
        public RevitAddInApplicationList AddInApplications { get; } = new RevitAddInApplicationList();

        public void SaveAs(string fileName)
        {
            // Every entry is written as an AddIn of Type "Application". The real manifest can also
            // hold external commands and database applications, and this stub has no lists for
            // them.
            new XDocument(
                new XDeclaration("1.0", "utf-8", null),
                new XElement("RevitAddIns", AddInApplications.Select(a =>
                    new XElement("AddIn", new XAttribute("Type", "Application"),
                        new XElement("Name", a.Name),
                        new XElement("Assembly", a.Assembly),
                        new XElement("AddInId", a.AddInId.ToString().ToUpperInvariant()),
                        new XElement("FullClassName", a.FullClassName),
                        new XElement("VendorId", a.VendorId)))))
                .Save(fileName);
        }
    }
}
