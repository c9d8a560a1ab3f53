/*
 * Adapts a CaeFider for a property grid: attributes give each property its caption, category and
 * order, while the values live on the wrapped fider. Editable properties assign the fider field
 * and then call SaveMe, so every grid edit is persisted at once. Read-only properties read the
 * fider's CalcResult and round to two decimals for display. Hidden boolean flags feed
 * DynamicPropertyFilter so that only the relevant current rows appear. The static factory lets a
 * registered IEtFiderWrapperFactory supply the wrapper in place of this class.
 */
using System;
using System.Collections.Generic;
using Galmeria.CAE;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Data;
using Galmeria.Acad;

using System.ComponentModel;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.Design;

namespace Galmeria.Electrica
{
    public class CaeConnGroupFiderWrapper
    {
        #region Protected Members

        /// <summary>
        /// The fider every property reads and writes; it is set once by the constructor and
        /// returned by CaeFider.
        /// </summary>
        protected CaeFider _fider;

        #endregion

        #region Constructor

        public CaeConnGroupFiderWrapper(CaeFider fider)
        {
            _fider = fider;
        }

        #endregion

        #region Properties
        
        /// <summary>
        /// Read-only caption taken from the fider's TitleName; it carries an order but no Property
        /// attribute.
        /// </summary>
        [PropertyOrder(100)]
        public string Name
        {
            get
            {
                return _fider.TitleName;
            }
        }
        /// <summary>
        /// Назначение
        /// </summary>
        [PropertyOrder(110)]
        [Property(Text = "Назначение", Category = CommonCategories.Characteristic)]
        public FiderTypeEnum FiderType { get { return _fider.FiderType; } set { _fider.FiderType = value; _fider.SaveMe(); } }
        /// <summary>
        /// Система заземления
        /// </summary>
        [Property(Text = "Система заземления", Category = CommonCategories.Characteristic)]
        [PropertyOrder(123)]
        public EarthingModeEnum EarthingMode { get { return _fider.EarthingMode; } set { _fider.EarthingMode = value; _fider.SaveMe(); } }
        /// <summary>
        /// Фаза
        /// </summary>
        [TypeConverter(typeof(ValueListConverter<ElPhaseEnum>))]
        [Property(Text = "Фаза", Category = CommonCategories.Characteristic)]
        [PropertyOrder(125)]
        public ElPhaseEnum PhaseVal { get { return _fider.PhaseVal; } set { _fider.PhaseVal = value; _fider.SaveMe(); } }
        
        /// <summary>
        /// UsingMark's dynamic filter refers to this property with the value USE_MARK_FILTER, so
        /// changing the constraint can show or hide the mark row.
        /// </summary>
        [PropertyOrder(150)]
        [Property(Text = "Марка кабеля", Category = "2. Параметры кабеля")]
        public ElMarkConstraintsEnum MarkFilter
        {
            get
            {
                return _fider.MarkFilter;
            }
            set
            {
                _fider.MarkFilter = value; _fider.SaveMe();
            }
        }

        /// <summary>
        /// Edited through DbEditorNewObject; like the other setters, it stores the mark on the
        /// fider and saves immediately.
        /// </summary>
        [PropertyOrder(151)]
        [Property(Text = "Марка кабеля", Category = "2. Параметры кабеля", EditorType = typeof(DbEditorNewObject))]
        [DynamicPropertyFilter("MarkFilter", "USE_MARK_FILTER")]
        public ElWireMark UsingMark { get { return _fider.UsingMark; } set { _fider.UsingMark = value; _fider.SaveMe(); } }

        [PropertyOrder(152)]
        [Property(Text = "Использовать большее число жил", Category = "2. Параметры кабеля", Description = "Разрешить использовать кабели с большим числом жил")]
        public bool IsAllowExThreads { get { return _fider.IsAllowExThreads; } set { _fider.IsAllowExThreads = value; _fider.SaveMe(); } }

        /// <summary>
        /// Passes through the fider's phase list; no Property attribute is set on it.
        /// </summary>
        public List<ElPhaseEnum> PhaseValValues
        {
            get { return _fider.PhaseValValues; }
        }

        /// <summary>
        /// Math.Round to two places turns an Icalc of 12.3456 into 12.35; exact midpoints follow
        /// Math.Round's default round-to-even rule.
        /// </summary>
        [PropertyOrder(100)]
        [Property(Text = "Ip, А", Category = "4. Параметры фидера", Description = "Iр - расчетный ток в линии, А",
            ReadOnly = true)]
        public double CalcCurrent { get { return Math.Round(_fider.CalcResult.Icalc, 2); } }

        /// <summary>
        /// Shown only while IsStartCurrent is true, because the filter matches the string form of
        /// that flag.
        /// </summary>
        [Property(Text = "Iпуск, А", Category = "4. Параметры фидера", Description = "Iпуск - пусковой ток в линии, А",
            ReadOnly = true)]
        [PropertyOrder(101)]
        [DynamicPropertyFilter("IsStartCurrent", "True")]
        public double StartCurrent { get { return Math.Round(_fider.CalcResult.Istart, 2); } }

        /// <summary>
        /// Hidden helper for the filter above: it is true only when Istart is strictly greater than
        /// Icalc, so equal currents such as 10 and 10 hide the start current row.
        /// </summary>
        [Property(Text = "Наличие пуск. тока", Category = "4. Параметры фидера", ReadOnly = true, Visible = false)]
        [PropertyOrder(101)]
        public bool IsStartCurrent { get { if (_fider.CalcResult.Istart > _fider.CalcResult.Icalc) return true; return false; } }

        [Property(Text = "Iкз 1ф min, кА", Category = "4. Параметры фидера", Description = "Iкз 1ф min - минимальный ток однофазного короткого замыкания, кА",
            ReadOnly = true)]
        [PropertyOrder(102)]
        public double KzCurrentMin { get { return Math.Round(_fider.CalcResult.KzResult.Ikz_min_1.Ikz, 2); } }

        /// <summary>
        /// Shown for fiders that are not three-phase. It shares order 103 with KzCurrentMax3f
        /// because the False and True filters on IsKzCurrentMax3f leave exactly one of the two
        /// visible.
        /// </summary>
        [PropertyOrder(103)]
        [Property(Text = "Iкз 1ф max, кА", Category = "4. Параметры фидера", Description = "Iкз 1ф max - максимальный ток однофазного короткого замыкания, кА",
            ReadOnly = true)]
        [DynamicPropertyFilter("IsKzCurrentMax3f", "False")]
        public double KzCurrentMax1f { get { return Math.Round(_fider.CalcResult.KzResult.Ikz_max_1.Ikz, 2); } }

        [DynamicPropertyFilter("IsKzCurrentMax3f", "True")]
        [PropertyOrder(103)]
        [Property(Text = "Iкз 3ф max, кА", Category = "4. Параметры фидера", Description = "Iкз 3ф max - максимальный ток трехфазного короткого замыкания, кА",
            ReadOnly = true)]
        public double KzCurrentMax3f { get { return Math.Round(_fider.CalcResult.KzResult.Ikz_max_3.Ikz, 2); } }

        /// <summary>
        /// True only for PhaseCountEnum.THREE; any other phase count selects the single-phase
        /// maximum row.
        /// </summary>
        [Property(Text = "Наличие тока кз 3ф", Category = "4. Параметры фидера", ReadOnly = true, Visible = false)]
        [PropertyOrder(103)]
        public bool IsKzCurrentMax3f { get { if (_fider.PhaseCount == PhaseCountEnum.THREE) return true; return false; } }

        [PropertyOrder(104)]
        [Property(Text = "Iкз уд, кА", Category = "4. Параметры фидера", Description = "Iкз уд - ударный ток короткого замыкания, кА",
            ReadOnly = true)]
        public double ShockCurrent { get { return Math.Round(_fider.CalcResult.KzResult.Ishock, 2); } }

        /// <summary>
        /// Builds a text equation rather than a number: totals of 5, 2 and 3 give "5 = 2 + 3", with
        /// each part in its default string form.
        /// </summary>
        [Property(Text = "∆U = ∆Uверх + ∆Uниз, %", Category = "4. Параметры фидера", Description = "∆U - полная потеря напряжения в сети, %\n∆Uверх - потеря напряжения в сети выше РУ, %\n∆Uниз - потеря напряжения в отходящей линии, %",
            ReadOnly = true)]
        [PropertyOrder(112)]
        public string DeltaUup {
            get { return _fider.CalcResult.DeltaUPrp + " = " + _fider.CalcResult.UpperDeltaUPrp + " + " + _fider.CalcResult.FiderDeltaUPrp; }
        }

        /// <summary>
        /// Passed through as text from the calculation result, unrounded.
        /// </summary>
        [PropertyOrder(115)]
        [Property(Text = "Iутечки, мА", Category = "4. Параметры фидера", Description = "Iутечки - ток утечки, мА",
            ReadOnly = true)]
        public string LeakI { get { return _fider.CalcResult.LeakIStr; } }

        #endregion

        #region Methods

        /// <summary>
        /// Shared by all wrappers; when it is null, CreateFiderWrapper falls back to this base
        /// class.
        /// </summary>
        public static IEtFiderWrapperFactory FiderWrapperFactory { get; set; }

        /// <summary>
        /// The preferred way to get a wrapper, since a registered factory can return a derived
        /// wrapper type for the same fider.
        /// </summary>
        public static CaeConnGroupFiderWrapper CreateFiderWrapper(CaeFider fider)
        {
            if (FiderWrapperFactory != null)
            {
                return FiderWrapperFactory.CreateFiderWrapper(fider);
            }
            return new CaeConnGroupFiderWrapper(fider);
        }

        public CaeFider CaeFider
        {
            get { return _fider; }
        }

        #endregion
    }
}
