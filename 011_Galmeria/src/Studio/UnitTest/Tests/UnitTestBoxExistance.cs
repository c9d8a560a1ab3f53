/*
 * Checks that the folder at UnitTest.TestBoxPath exists, failing with its path otherwise, and then
 * reports that path as an informational test message.
 */
using System.IO;


namespace Galmeria.Studio.UnitTest.Tests
{
    [CwTestClass(Text = "Проверка существования папки UnitTestBox", Category = "Unit Tests")]
    public class UnitTestBoxExistance
    {

        [CwTest]
        public void CheckPath()
        {
            Assert.True(Directory.Exists(UnitTest.TestBoxPath), string.Format("Не найдена папка {0}", UnitTest.TestBoxPath));
            Assert.Message(new TestMessage(UnitTest.TestBoxPath, TestMessageType.InfoExt));

        }


    }
}
