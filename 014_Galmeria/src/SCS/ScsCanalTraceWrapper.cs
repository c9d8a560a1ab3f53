/*
 * Wraps a wire-trace object and its channel object so a property grid can show and edit the
 * channel settings, and opens a modal tab form that shows the trace's grooming tree. Each
 * grooming-relevant setter writes into the channel and then calls UpdateGrooming, which regrooms
 * the trace. While the dialog is open, UpdateGrooming also rebuilds the tab's tree.
 * ShowProprtyPage keeps the open form in _structureComposeForm for the dialog's lifetime so
 * UpdateGrooming can reach the tab; afterwards it saves the trace and clears the field. Most
 * channel getters return fallback values when the channel object is null.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Galmeria.SCS
{
    /// <summary>
    /// Класс обёртка для работы со свойствами объектов линейных пространств
    /// </summary>
    public sealed class ScsCanalTraceWrapper<T> where T : Acad.AcadObject, IScsWireTraceSegment
    {
        /// <summary>
        /// Запрет конструктора по умолчанию
        /// </summary>
        public ScsCanalTraceWrapper()
        {
            // Throwing here means every usable instance is built through the three-argument
            // constructor with a trace, channel and tab name.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Конструктор обёртки по скелетной трассе
        /// </summary>
        /// <param name="trace">Скелетная трасса-обёртка</param>
        /// <param name="canal">Внутрений объект</param>
        /// <param name="tabName"> </param>
        public ScsCanalTraceWrapper(T trace, ScsCanal canal, string tabName)
        {
            Trace = trace;
            TraceCanal = canal;
            TabName = tabName;
        }

        /// <summary>
        /// Обслуживаемый скелетный объект 
        /// </summary>
        public ScsCanal TraceCanal { get; private set; }

        /// <summary>
        /// Обслуживаемый объект 
        /// </summary>
        public T Trace { get; private set; }

        /// <summary>
        /// Имя вкладки
        /// </summary>
        public string TabName { get; set; }

        /// <summary>
        /// Форма детализации
        /// </summary>
        public System.Windows.Forms.Form StructureComposeForm { get; set; }
        /// <summary>
        /// Non-null only while ShowProprtyPage is running. UpdateGrooming uses it to reach the tab
        /// and skips all UI work when it is null. It is separate from the public
        /// StructureComposeForm property, which nothing here reads.
        /// </summary>
        private Form _structureComposeForm;

        public void ShowProprtyPage()
        {
            try
            {
                using (CAE.CaeTabForm form = new CAE.CaeTabForm())
                {
                    // The field must be set before UpdateGrooming below, otherwise the first tree
                    // fill would find no form and leave the tab empty.
                    _structureComposeForm = form;
                    CAE.CaeImagePropertyPageControl pageControl = new CAE.CaeImagePropertyPageControl();
                    pageControl.SetTreeFilter(TraceElementsTreeFilter);
                    form.AddTab(TabName, pageControl);
                    // Fills the tab tree once before the dialog opens; later property edits made
                    // inside the dialog refill it through the setters.
                    UpdateGrooming();
                    form.ShowDialog();
                    // The save runs only after the dialog closes normally; an exception from
                    // ShowDialog skips it and goes straight to the finally block.
                    Trace.Save();
                }
            }
            finally
            {
                if (_structureComposeForm != null)
                    _structureComposeForm.Dispose();
                // Clearing the field makes property changes made after the dialog regroom the
                // trace without touching a closed form.
                _structureComposeForm = null;
            }
        }

        /// <summary>
        /// Hides a linear grooming space whose ActualCablesCount is zero or less, but only when the
        /// application type is MAGISTRAL or PCPS. Example: an empty linear space is hidden in PCPS
        /// but still shown in Electrica. Every other item is shown.
        /// </summary>
        private bool TraceElementsTreeFilter(Studio.Tree.IItem item)
        {
            GroomingSpaceItem space = item as GroomingSpaceItem;
            if (space != null &&
                space.SpaceType == GroomingSpaceTypeEnum.LINEAR &&
                space.ActualCablesCount <= 0)
            {
                if (CAE.CaeApplication.ApplicationType == Studio.ApplicationTypeEnum.MAGISTRAL ||
                    CAE.CaeApplication.ApplicationType == Studio.ApplicationTypeEnum.PCPS)
                    return false;
            }
            return true;
        }

        #region Свойства ScsCanal



        #region Канал базы

        [Reflection.Property(Text = "Обозначение",
            Category = "3. Конфигурация КНС", ReadOnly = true)]
        [Reflection.DynamicPropertyFilter("IsDbCanal", "True")]
        [Reflection.PropertyOrder(1)]
        public string CanalMarking
        {
            get
            {
                // A database-backed channel shows its database fields; a plain ScsCanal shows "-".
                return IsDbCanal ? TraceCanal.Db.DbName : "-";
            }
        }

        [Reflection.Property(Text = "Наименование",
            Category = "3. Конфигурация КНС", ReadOnly = true)]
        [Reflection.DynamicPropertyFilter("IsDbCanal", "True")]
        [Reflection.PropertyOrder(2)]
        public string CanalName
        {
            get
            {
                return IsDbCanal ? TraceCanal.Db.DbNaming : "-";
            }
        }

        [Reflection.Property(Text = "Описание",
            Category = "3. Конфигурация КНС", ReadOnly = true)]
        [Reflection.DynamicPropertyFilter("IsDbCanal", "True")]
        [Reflection.PropertyOrder(3)]
        public string CanalDescription
        {
            get
            {
                return IsDbCanal ? TraceCanal.Db.DbDescription : "-";
            }
        }

        [Reflection.Property(Visible = false)]
        public bool IsDbCanal
        {
            get
            {
                // True whenever the runtime type is anything other than exactly ScsCanal, that is,
                // a derived channel. The DynamicPropertyFilter("IsDbCanal", "True") attributes use
                // it to show or hide properties.
                return this.TraceCanal.GetType() == typeof(ScsCanal) ? false : true;
            }
        }

        #endregion



        [Reflection.Property(Text = "Количество каналов",
            Category = "3. Конфигурация КНС")]
		[Reflection.DynamicPropertyFilter("IsDbCanal", "True")]
        [Reflection.PropertyOrder(4)]
        public int CanalCount
        {
            get
            {
                ScsCanal scsCanal = this.TraceCanal;
                // With no channel the count reads as 1, and the setter below ignores the value.
                return scsCanal == null ? 1 : scsCanal.CanalCount;
            }
            set
            {
                ScsCanal scsCanal = this.TraceCanal;
                if (scsCanal == null) return;

                scsCanal.CanalCount = value;
                // An explicit count switches automatic selection off, so the entered value is kept
                // when grooming reruns.
                scsCanal.AutoCanalCount = false;
                UpdateGrooming();
            }
        }

        [Reflection.DynamicPropertyFilter("IsDbCanal", "True")]
        [Reflection.PropertyOrder(5)]
        [Reflection.Property(Text = "Автоматический подбор числа каналов", Category = "3. Конфигурация КНС")]
        public bool AutoCanalCount
        {
            get
            {
                ScsCanal scsCanal = this.TraceCanal;
                return scsCanal == null ? true : scsCanal.AutoCanalCount;
            }
            set
            {
                ScsCanal scsCanal = this.TraceCanal;
                if (scsCanal == null) return;

                scsCanal.AutoCanalCount = value;
                UpdateGrooming();
            }
        }



        #region Ограничение кабелей в канале

        [Reflection.PropertyOrder(131)]
        [Reflection.Property(Text = "Ограничение кабелей в канале",
            Category = "3. Конфигурация КНС")]
        [Reflection.DynamicPropertyFilter("CanalType", new string[] { "CABLE", "TUBE" })]
        public ScsRestrictionCablesInCanalEnum RestrictCablesType
        {
            get
            {
                ScsCanal scsCanal = this.TraceCanal;
                return scsCanal == null ? ScsRestrictionCablesInCanalEnum.BY_VOLUME : scsCanal.RestrictCablesType;
            }
            set
            {
                ScsCanal scsCanal = this.TraceCanal;
                if (scsCanal == null) return;

                scsCanal.RestrictCablesType = value;
                // Changing the restriction mode resets the channel count to 1 before regrooming;
                // RestrictCablesCount does the same.
                scsCanal.CanalCount = 1;
                this.UpdateGrooming();
            }
        }

        [Reflection.Property(Text = "Число кабелей не более", Category = "3. Конфигурация КНС")]
		[Reflection.DynamicPropertyFilter("RestrictCablesType", "BY_NUMBER")]
        [Reflection.PropertyOrder(132)]
        [Reflection.DynamicPropertyFilter("CanalType", new string[] { "CABLE", "TUBE" })]
        public int RestrictCablesCount
        {
            get
            {
                ScsCanal scsCanal = this.TraceCanal;
                return scsCanal == null ? 1 : scsCanal.RestrictCablesCount;
            }
            set
            {
                ScsCanal scsCanal = this.TraceCanal;
                if (scsCanal == null) return;

                scsCanal.RestrictCablesCount = value;
                scsCanal.CanalCount = 1;
                this.UpdateGrooming();
            }
        }

        #endregion



        [Reflection.Property(Text = "Частота установки узлов крепления, м",
           Category = "3. Конфигурация КНС", Application = new[] { Studio.ApplicationTypeEnum.Electrica })]
		[Reflection.DynamicPropertyFilter("IsDbCanal", "True")]
        [Reflection.PropertyOrder(140)]
        public double MountFreq
        {
            get
            {
                ScsCanal scsCanal = this.TraceCanal;
                return scsCanal == null ? 1 : scsCanal.MountFreq;
            }
            set
            {
                ScsCanal scsCanal = this.TraceCanal;
                if (scsCanal == null) return;

                // Unlike the other setters, this one does not regroom, so the tab tree is not
                // refreshed.
                scsCanal.MountFreq = value;
            }
        }

        #region Особые режимы

        [Reflection.Property(Visible = false)]
        public ScsCanalTypeEnum CanalType
        {
            get
            {
                // Read by the DynamicPropertyFilter on the restriction properties, so they appear
                // only for CABLE or TUBE channels.
                return TraceCanal.CanalType;
            }
        }

        #endregion

        #endregion

        private void UpdateGrooming()
        {
            // The shared segment grooming is reset first so that DoGrooming recomputes from
            // scratch rather than reusing earlier results.
            WireSegmentsContainer.ResetGrooming();

            GroomingItem newGrooming = Trace.DoGrooming();

            CAE.CaeTabForm compForm = _structureComposeForm as CAE.CaeTabForm;
            // Without an open form, the grooming is still recomputed but no tree is built.
            if (compForm == null)
                return;
            //Элементы схемы отображаемые во вкладке
            ScsCanalTraceItem<T> MetallicTraceTabAllItem = new ScsCanalTraceItem<T>(Trace);


            #region Обновления узлов во вкладках детальных деревьев
            #region По участку трассы (если он есть)
            // The new root takes the grooming's children directly, so the grooming node itself
            // does not appear in the tab.
            if (newGrooming != null)
            {
                foreach (Studio.Tree.IItem item in newGrooming.Children)
                {
                    MetallicTraceTabAllItem.Children.Add(item);
                }
            }
            #endregion
            #region По Stub(Ответвления)
            if (Trace != null)
            {
                // Each child of the trace that is an IFittingDataObject is added as its own node
                // after the grooming children.
                foreach (Acad.AcadObject stub in Trace.GetChildren<Acad.AcadObject>(
                    typeof(IFittingDataObject)))
                {
                    ScsCanalTraceItem<Acad.AcadObject> item =
                        new ScsCanalTraceItem<Acad.AcadObject>(stub);
                    MetallicTraceTabAllItem.Children.Add(item);
                }
            }
            #endregion
            #endregion
            #region Обновляем дерево во вкладках формы
            // The page is looked up by the current TabName, which is settable; it must still match
            // the name passed to AddTab, or the lookup returns null and the tree is not updated.
            CAE.CaeImagePropertyPageControl page = compForm.GetTabControl(TabName) as CAE.CaeImagePropertyPageControl;
            if (page != null) page.SetData(MetallicTraceTabAllItem);
            #endregion
        }
    }
}
