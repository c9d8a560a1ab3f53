using Galmeria.Data;

namespace Galmeria.AutoTest
{
    /// <summary>
    /// One row of automated test results; the attributes mark Path and Result as main fields for
    /// display.
    /// </summary>
    public class WSProjectTestResult  
    {
        /// <summary>
        /// Путь к тестовому проекту
        /// </summary>
        [DataFieldPrimitive(Text = "Путь", Main = true)]
        public string Path { get; set; }

        /// <summary>
        /// Результат выполнения теста "Пройден" / "Не пройден"
        /// </summary>
        [DataFieldPrimitive(Text = "Результат", Main = true)]
        public ProjectTestResults Result { get; set; }
    }
}
