using System;
using System.Diagnostics.CodeAnalysis;
using Galmeria.Acad;
using Galmeria.Electrica.Wires;
using Galmeria.Reflection;

namespace Galmeria.SCS
{
    [UgoType(2049, Text = "ElControlPanel", Version = version, IsDo = true)]
    [SuppressMessage("Microsoft.Usage", "CA2217:DoNotMarkEnumsWithFlags")]
    public class ElControlPanel : AcadData
    {
        public const int version = 2;

        /// <summary>
        /// Always marked as a slave object, so it is treated as loaded from the drawing and never
        /// connects to the database.
        /// </summary>
        public ElControlPanel()
            :
            base()
        {
            // Для проводов всегда будем считать, что мы загружаем 
            // объект из чертежа - нельзя подключиться к БД
            _isSlave = true;
        }
    }
}
