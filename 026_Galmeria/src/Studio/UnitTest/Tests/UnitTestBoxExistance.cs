 /*
  * Test case that checks the folder at UnitTest.TestBoxPath exists, with that path in the failure
  * text, and then posts the same path as a warning-type test message.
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
            Assert.Message(new TestMessage(UnitTest.TestBoxPath, TestMessageType.Warning)); 
        }
    }
}
