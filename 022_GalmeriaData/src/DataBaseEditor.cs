/*
 * Starts the data base editor. It builds the data model by reflecting the given assemblies,
 * creates the data base from that model, opens the global data base and shows the data base
 * manager. RunDbEditor calls CultureHelper.SetRuCulture, shows a splash screen while the model is
 * built, and hands the new data base and the global assembly to GlbDbLoader. RegisterDb runs only
 * the reflection steps: it fills AddIn.DataModel but creates no data base.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Galmeria.Platform;
using Galmeria.Reflection;
using Galmeria.Studio.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.Core;
using Galmeria.Studio.Tree;
using Galmeria.Utils;
using Galmeria.Studio.UnitTest;
using static Galmeria.Data.DbModule;

namespace Galmeria.Data
{
    public class DataBaseEditor
    {

        public static void RunDbEditor(List<Assembly> assemblies, Assembly globalAssm)
        {
            CultureHelper.SetRuCulture();

            try
            {
                SplashExtension.Show();
                IReflector reflector = new Reflector();
                // The builders and the old-field converters are set up before StartReflection, so
                // they are in place while the assemblies are reflected.
                DataModelBuilder builder = new DataModelBuilder(reflector, AddIn.DataModel);
                builder.Build();
                ReflectorBuilders.Build(reflector);
                AddIn.DataModel.AddOldFieldAttributeConverterDelegate(typeof(DataOldImageFieldNameAttribute),
                    new OldFieldConverterDelegate(DataBaseConverter.ConvertImages));

                AddIn.DataModel.AddOldFieldAttributeConverterDelegate(typeof(DataOldPrimitiveTableFieldNameAttribute),
                    new OldFieldConverterDelegate(DataBaseConverter.ConvertPrimitiveTableField));

                reflector.StartReflection();
                foreach (Assembly assm in assemblies)
                {
                    reflector.Reflect(assm);
                }
                reflector.EndReflection();

                // Runs after EndReflection, when the model holds the types of every given
                // assembly.
                AddIn.DataBase = DataModelCreator.CreateDataBase(AddIn.DataModel);
                AddIn.DataBase.Text = "DataBase";

                GlbDbLoader.DataBase = AddIn.DataBase;
                GlbDbLoader.DbAssembly = globalAssm;
            }
            finally
            {
                // The splash is hidden even when the build throws. The exception still propagates,
                // and the block below then never runs.
                SplashExtension.HideSplash();
            }

            try
            {
                // The manager is shown even when opening the global data base throws; the
                // exception passes on after it is shown.
                GlbDbLoader.OpenGlobalDataBase();
            }
            finally
            {
                DataBaseManagerSrv.ShowDataBaseManager();
            }
        }

        /// <summary>
        /// Repeats the builder and reflection steps of RunDbEditor but registers no old-field
        /// converters and leaves AddIn.DataBase as it was.
        /// </summary>
        public static void RegisterDb(List<Assembly> assemblies)
        {
            IReflector reflector = new Reflector();
            DataModelBuilder builder = new DataModelBuilder(reflector, AddIn.DataModel);
            builder.Build();
            ReflectorBuilders.Build(reflector);

            reflector.StartReflection();
            foreach (Assembly assm in assemblies)
            {
                reflector.Reflect(assm);
            }
            reflector.EndReflection();
        }
    }
}
