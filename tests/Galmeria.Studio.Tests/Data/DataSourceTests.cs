using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Reflection;
using Galmeria.Data;
using Galmeria.Utils;

// This test assembly is also a data assembly: its [DataType] classes are the tables of the test database.
[assembly: DataAssembly(Name = "StudioTestsCatalog", Text = "Каталог тестов")]

namespace Galmeria.Studio.Tests.Data
{
    [DataType(Name = "TestCable", Text = "Кабели")]
    public class TestCable : IDbIdProvider
    {
        public int DbId { get; set; }

        [DataFieldPrimitive(Text = "Марка", Main = true)]
        public string Mark { get; set; }

        [DataFieldPrimitive(Text = "Сечение")]
        public double Section { get; set; }

        [DataFieldPrimitive(Text = "Число жил")]
        public int Cores { get; set; }

        [DataFieldPrimitive(Text = "Экран")]
        public bool Shielded { get; set; }
    }

    /// <summary>The data model of this assembly, built once as the database editor builds it.</summary>
    public static class TestCatalog
    {
        private static bool _registered;

        public static Assembly Assembly
        {
            get { return typeof(TestCable).Assembly; }
        }

        public static void Register()
        {
            lock (typeof(TestCatalog))
            {
                if (_registered)
                    return;
                Base.StudioPlatform.EnsureRegistered();
                DataBaseEditor.RegisterDb(new List<Assembly> { Assembly });
                _registered = true;
            }
        }

        public static string NewFile()
        {
            return Path.Combine(Path.GetTempPath(), "galmeria-" + Guid.NewGuid().ToString("N") + ".sdf");
        }
    }

    public class DataSourceTests
    {
        [Fact]
        public void A_database_made_from_the_DataType_tables_keeps_the_rows_written_through_DataSource()
        {
            TestCatalog.Register();
            var path = TestCatalog.NewFile();
            try
            {
                var dataSource = AddIn.DataModel.CreateDataSource(TestCatalog.Assembly);
                dataSource.Create(path);
                var cables = dataSource.DataTypedSources[typeof(TestCable)];
                var row = cables.AddNewDataObject();
                dataSource.SaveObject(new TestCable { Mark = "ВВГнг 3х2,5", Section = 2.5, Cores = 3, Shielded = true }, row.Id);
                dataSource.AcceptChanges();
                dataSource.Close();

                var reopened = AddIn.DataModel.CreateDataSource(TestCatalog.Assembly);
                reopened.Open(path, false);
                var read = reopened.LoadTypedSource<TestCable>().Single();
                Assert.Equal("ВВГнг 3х2,5", read.Mark);
                Assert.Equal(2.5, read.Section);
                Assert.Equal(3, read.Cores);
                Assert.True(read.Shielded);
                Assert.Equal("ВВГнг 3х2,5", reopened.DataTypedSources[typeof(TestCable)].DataObjects.Single().Text);
                reopened.Close();
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
