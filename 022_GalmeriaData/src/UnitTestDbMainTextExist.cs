/*
 * A test base that opens each registered database file and checks that every data object in it has
 * non-blank Text, logging results per database and per table. Subclasses register database files
 * through AddDatabaseToCheck. The test opens each file through the data assembly of its registered
 * type and reports the counts of objects and errors. A database with blank texts does not stop the
 * others from being checked; the test fails at the end if any had one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic.FileIO;
using Galmeria.Studio.Tree;
using Galmeria.Studio.UnitTest;

namespace Galmeria.Data
{
    public class UnitTestDbMainTextExist
    {
        /// <summary>
        /// Keyed by path, so registering the same path twice throws from Dictionary.Add.
        /// </summary>
        private Dictionary<string, Type> dbList = new Dictionary<string, Type>();
        private Dictionary<string, Type> DbList
        {
            get { return dbList; }
        }

        protected void AddDatabaseToCheck(Type dbDataSourceType, string dbPath)
        {
            DbList.Add(dbPath, dbDataSourceType);
        }

        [CwTestAttribute]
        public void CheckDbMainTextExistance()
        {
            bool isError = false;

            foreach (KeyValuePair<string, Type> item in DbList)
            {
                // item is a KeyValuePair, so it prints as a [path, type] pair.
                Assert.True(File.Exists(item.Key), string.Format("Наличие базы {0}", item));
                Assert.Message(new TestMessage(string.Format("Наличие базы {0}: OK", item)));
                if (CheckDbMainTextExistance(item.Key, item.Value))
                {
                    Assert.Message(new TestMessage(string.Format("Check database {0}: OK", item)));
                }
                else
                {
                    Assert.Message(new TestMessage(string.Format("Check database {0}: FAIL", item), TestMessageType.Error));
                    isError = true;
                }
            }
            Assert.False(isError, "Проверка баз данных не прошла");
        }

        bool CheckDbMainTextExistance(string dbPath, Type type)
        {
            // The type's assembly must already be a domain of AddIn.DataBase, matched by full
            // name. The source is opened fresh here and is not added to the data base.
            IDataSource db = AddIn.DataBase.GetDataAssembly(type.Assembly).CreateSource();
            Assert.IsNotNull(db, "Получение DataSource");
            db.Open(dbPath);
            Assert.Message(new TestMessage(string.Format("Открытие базы {0}: OK", dbPath)));
            return CheckDbMainTextExistance(db);
        }

        /// <summary>
        /// A table with blank texts is logged once, however many of its objects fail, while
        /// errorCount counts every such object. Example: a table of 10 objects with 2 blank texts
        /// adds one FAIL line, 10 to objectCount and 2 to errorCount.
        /// </summary>
        bool CheckDbMainTextExistance(IDataSource dataSource)
        {
            bool result = true;
            int objectCount = 0;
            int errorCount = 0;
            bool isTablePrinted;

            foreach (IDataTypedSource dataTypedSource in dataSource.DataTypedSources)
            {
                isTablePrinted = true;
                foreach (IDataObject dataObject in dataTypedSource.DataObjects)
                {
                    if (string.IsNullOrWhiteSpace(dataObject.Text))
                    {
                        result = false;
                        if (isTablePrinted)
                        {
                            Assert.Message(new TestMessage(string.Format("Таблица {0} : FAIL", dataTypedSource.Text),
                                TestMessageType.Error));
                            isTablePrinted = false;
                        }

                        errorCount++;
                    }
                }

                objectCount += dataTypedSource.DataObjects.Count;
            }

            Assert.Message(new TestMessage(string.Format("Всего проверено объектов: {0} Ошибок: {1}", objectCount, errorCount)));
            return result;
        }
    }
}
