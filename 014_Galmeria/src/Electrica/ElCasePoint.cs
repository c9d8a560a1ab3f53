using System;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.SCS;

namespace Galmeria.Electrica
{
    /// <summary>
    ///   Точка раззведения на кабеле. Применяется в электрике,СКС,кабели на тросе.
    /// </summary>
    [UgoType(3075, Text = "Точка разветвления (Электрика)", Version = version)]
    public class ElCasePoint:ScsVerticalCableObject
    {
        public new const int version = 13;
        private bool _isIncutFlag = true;

        /// <summary>
        ///   Создание нового конструктора
        /// </summary>
        public ElCasePoint()
        {
            TitleName = "Точка разветвления";
        }


        /// <summary>
        /// Привяска к изображению
        /// </summary>
        /// <param name="wo"></param>
        public override void Attach(IWsWoWrapper wo)
        {
            base.Attach(wo);
            
            // The incut flag is taken from the drawing object on every attach, so it reflects the
            // stored state rather than the field initializer of true.
            _isIncutFlag = wo.VolumeIncut;
        }
            

        /// <summary>
        /// Сохранение в базу
        /// </summary>
        /// <param name="wo"></param>
        public override void OnSave(IWsWoWrapper wo)
        {
            // Saving always clears the incut flag on both the drawing object and this instance, so
            // after a save the point is no longer treated as incut until something sets it again.
            base.OnSave(wo);

            wo.VolumeIncut = false;
            _isIncutFlag = false;
        }

        /// <summary>
        /// Флаг об объемном вырезе
        /// Используется при печати
        /// </summary>
        public bool IsIncutFlag
        {
            get { return _isIncutFlag; }
            set { _isIncutFlag = value; }
        }

        /// <summary>
        ///   Устанавливает слой по умолчанию для данного объекта
        /// </summary>
        protected override void SetDefaultObjectLayer()
        {
            // The layer is looked up under the name of ElCase, not ElCasePoint, so branch points
            // share that layer setting.
            AcadSystemLayer electricaLightingTSLayer =
                CaeModule.SettingsService.LayerSettings.GetLayer(typeof(ElCase).Name);

            // With no layer configured, the object keeps whatever layer it already has.
            if (electricaLightingTSLayer == null)
                return;

            ToolwareModule.LayerService.SetObjectLayer(this, electricaLightingTSLayer);
        }

        /// <summary>
        /// <para>Метод для получения строки с информацией об объекте для отображения в панели свойств объекта.</para>
        /// <para>Если строка пустая или равна null, панель не будет отображаться</para>
        /// </summary>
        /// <returns></returns>
        public override string GetTooltipString()
        {
            // The tooltip is never empty, because it starts with TitleName, so the property panel
            // is always shown for this object.
            StringBuilder sb = new StringBuilder();
            sb.Append(TitleName);

            // Имя прибора
            var cases = GetChildren<ElDbCase>(typeof (ElDbCase));
            foreach (var c in cases)
            {
                // One line is added per child ElDbCase, as its label and the name of its database
                // record.
                sb.Append("\n"+ c.Label + ": " + c.Db.DbName);
            }
            
            return sb.ToString();
        }

        /// <summary>
        ///   Метод для получения изображения для отображения в панели инструментов
        /// </summary>
        public override Enum Image
        {
            get { return ObjectLib.WireCommon.Images.CasePoint; }
        }

        /// <summary>
        ///   Категория
        /// </summary>
        public override string Category
        {
            get { return "Точки разветвления"; }
        }

        /// <summary>
        ///   Спец устройство
        /// </summary>
        public override bool IsSpec
        {
            // Always reported as a special device; assignments are ignored.
            get { return true; }
            set { }
        }

        /// <summary>
        ///   Идентификатор устройства в базе
        /// </summary>
        public override int DbId
        {
            // Always -1 because the point has no database record of its own; assignments are
            // ignored.
            get { return -1; }
            set { }
        }

        /// <summary>
        /// A branch point carries no marking of its own (its label comes from its boxes).
        /// </summary>
        public override bool IsDoMarking
        {
            get { return false; }
            set { }
        }

        /// <summary>
        ///   Обозначение устройства
        /// </summary>
        public override string Label
        {
            get
            {
                // The label is built from the child ElDbCase labels, each ending with a line
                // break, so it is empty when there are no children and otherwise ends with a
                // newline; assignments are ignored.
                var sb = new StringBuilder();

                var cases = GetChildren<ElDbCase>(typeof (ElDbCase));
                foreach (var c in cases)
                {
                    var elCase = c;
                    sb.Append(elCase.Label);
                    sb.AppendLine();
                }
                return sb.ToString();
            }
            set { }
        }
    }
}
