/*
 * Checks three studio behaviours, each in its own run. A workspace whose project file fails the
 * validation hook must not stay open. A settings file already on disk must win over the value its
 * initializer would add. A SQL CE table with a bigint column must read back with its column types
 * intact. WidthSetting and WidthDefaults serve only the settings case.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using Galmeria.Data;
using Galmeria.Studio.Core;
using Galmeria.Studio.Solution;
using Galmeria.Studio.Tests.Shell;
using Galmeria.Studio.Utils;
using Galmeria.Utils;
using Xunit;

namespace Galmeria.Studio.Tests
{
    /// <summary>Cases for parts 015-025: workspaces, saved settings and tables.</summary>
    public class StudioBaseTests
    {
        /// <summary>
        /// A setting record keyed by its Name, so a lookup for "Width" finds the record whose Name
        /// is "Width".
        /// </summary>
        public class WidthSetting : ISettingItem
        {
            public string Name { get; set; }
            public string Value { get; set; }
            public string SettingName { get { return Name; } }
        }

        /// <summary>
        /// Adds the default record Width = 10 to the given set, so a result of 20 can only come
        /// from the saved file.
        /// </summary>
        private class WidthDefaults : ISettingInitializer
        {
            private readonly string _set;
            public WidthDefaults(string set) { _set = set; }

            public void InitSetting()
            {
                SettingsManager.AddSettingRecord(_set, new WidthSetting { Name = "Width", Value = "10" });
            }
        }

        [Fact]
        public void AWorkspaceWhoseProjectIsRefusedIsNotLeftOpen()
        {
            StudioShell.RunWithAnyProjectType(studio =>
            {
                string folder = Path.Combine(StudioShell.Folder, "refused");
                Directory.CreateDirectory(folder);
                // Single throws unless exactly one registered project type has TestProject as its
                // object type.
                IPrjType type = studio.PrjTypes.Cast<IPrjType>().Single(t => t.Object == typeof(TestProject));
                IWorkspace workspace = studio.Workspace;
                workspace.Create();
                workspace.SaveAs(Path.Combine(folder, "refused.csw"));
                workspace.AddNew(type, Path.Combine(folder, "first.tprj"));
                workspace.AddNew(type, Path.Combine(folder, "second.tprj"));
                workspace.SaveAll();
                // Closing without saving leaves the workspace on disk, so the Open below reads it
                // back from the file.
                workspace.CloseNoSave();

                // Returns false only for the second project's path, so one of the two projects
                // fails validation.
                ValidateProjectDelegate refuse = path => !path.EndsWith("second.tprj");
                workspace.OnValidateProjectFile += refuse;
                try
                {
                    workspace.Open(Path.Combine(folder, "refused.csw"));
                    // One refused project is enough to leave the workspace closed, even though the
                    // first project passes.
                    Assert.False(workspace.IsOpened);
                }
                finally
                {
                    // Detached in finally so the refusing handler does not stay on the workspace
                    // when the assert fails.
                    workspace.OnValidateProjectFile -= refuse;
                    if (workspace.IsOpened)
                        workspace.CloseNoSave();
                }
            });
        }

        [Fact]
        public void ASavedSettingIsReadInPlaceOfItsDefault()
        {
            StudioShell.Run(studio =>
            {
                const string set = "StudioBaseWidth.config";
                Directory.CreateDirectory(SettingsManager.SettingsDirectory);
                // Written before the set is registered, so the saved record is already on disk
                // when AddSettigs loads the set.
                TableFile.Save(typeof(WidthSetting), new List<WidthSetting> { new WidthSetting { Name = "Width", Value = "20" } },
                    Path.Combine(SettingsManager.SettingsDirectory, set));

                SettingsManager.AddSettigs<WidthSetting, TableFile>(set, new WidthDefaults(set));

                Assert.Equal("20", SettingsManager.GetSettingRecord<WidthSetting>(set, "Width").Value);
                // A single record shows the default Width did not add a second record next to the
                // saved one.
                Assert.Single(SettingsManager.GetSettingRecords<WidthSetting>(set));
            });
        }

        [Fact]
        public void ATableWithABigintColumnIsReadBack()
        {
            // The new database file is deleted in finally, whether the test passes or fails.
            var path = Data.TestCatalog.NewFile();
            try
            {
                var connectionString = "Data Source=" + path;
                using (var engine = new SqlCeEngine(connectionString))
                    engine.CreateDatabase();
                using (var connection = new SqlCeConnection(connectionString))
                {
                    connection.Open();
                    var table = new CeTable { Name = "Counter" };
                    table.Columns.Add(new CeColumn { Name = "id", Type = SqlDbType.Int, Autoincrement = true, PrimaryKey = true });
                    table.Columns.Add(new CeColumn { Name = "Total", Type = SqlDbType.BigInt });
                    var catalog = new CeCatalog();
                    catalog.Create(connection);
                    catalog.AppendTable(table, connection);

                    // A fresh catalog reads the table's schema from the database instead of
                    // reusing the in-memory table.
                    var reread = new CeCatalog();
                    reread.Create(connection);
                    // Compares order, names and types, so a BigInt read back as Int fails the
                    // test.
                    Assert.Equal(new[] { "id:Int", "Total:BigInt" }, reread.Tables.Single().Columns.Select(c => c.Name + ":" + c.Type).ToArray());
                }
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
