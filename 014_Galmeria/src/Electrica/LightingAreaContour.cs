/*
 * Represents a drawing contour that marks a lighting calculation zone, holding a zone name, a work
 * surface height and lighting calculation data. The area is converted from drawing units to square
 * metres for display and for the tooltip, which is written to the wrapper on save. The context
 * menu gains a point-method lighting calculation command only when the static PmCalcLightService
 * has been assigned and a project is open. This service is shared by every instance.
 */
namespace Galmeria.Electrica
{
    using Galmeria.Acad;
    using Galmeria.CAE;
    using Galmeria.CAE.Report.RoomExplication;
    using Galmeria.ObjectLib.WireCommon;
    using Galmeria.Reflection;
    using Galmeria.SCS;
    using Galmeria.SCS.RoomServices;
    using Galmeria.Studio;
    using Galmeria.Studio.WPF.PropertyGrid;
    using Galmeria.Utils.NetLib;
    using System;
    using System.ComponentModel;
    using System.Windows;

    [UgoType(2097, Text="Контур зоны освещения", Version=version, IsVisibleInUgoEditor=false)]
    public class LightingAreaContour : AcadContour, ILpmArea, ILumRoomDataProvider, IObjectContextMnuCommandProvider, IRoomMgrContour, ICalcMethodImageProvider, INotifyPropertyChanged
    {
        private ClearableEmpty<ScsLumRoomData> _lumRoomData = 
            new ClearableEmpty<ScsLumRoomData>();
        private string _areaName = "-";
        public const int version = 5;
        private double _workSurfaceHeight;

        public override void OnSave(IWsWoWrapper wo)
        {
            base.OnSave(wo);
            // The tooltip is rebuilt after the base save, so it reflects the current name, area
            // and height at save time.
            wo.TooltipString = this.GetTooltipString();
        }

        protected override void SetDefaultObjectLayer()
        {
            base.IsCircleNote = false;
            // The layer is looked up by this class's name. When no layer is configured, the object
            // and text layers are left as the base set them.
            AcadSystemLayer layer = CaeModule.SettingsService.LayerSettings.GetLayer(typeof(LightingAreaContour).Name);
            if (layer != null)
            {
                ToolwareModule.LayerService.SetObjectLayer(this, layer);
                base.TextLayerName = layer.LayerName;
            }
        }

        public static ILightCalcService PmCalcLightService { get; set; }

        [UgoProperty, RoomExplField(Text="Данные расчета освещенности"), PropertyTabs(TabName="Светотехнические свойства")]
        public ScsLumRoomData LumRoomData
        {
            get
            {
                // Contour is set back to this object on every read, so data assigned through the
                // setter or loaded later still points at its owning contour.
                this._lumRoomData.Value.Contour = this;
                return this._lumRoomData.Value;
            }
            set
            {
                this._lumRoomData.Value = value;
            }
        }

        [Reflection.PropertyOrder(100), Reflection.Property(Text="Наименование зоны", Category="1. Характеристики"), UgoProperty]
        public string AreaName
        {
            get
            {
                return this._areaName;
            }
            set
            {
                this._areaName = value;
                this.InvokePropertyChanged(new PropertyChangedEventArgs("AreaName"));
                // ContourName simply returns AreaName, so its listeners must be notified of the
                // same change.
                this.InvokePropertyChanged(new PropertyChangedEventArgs("ContourName"));
            }
        }

        public string LpmAreaDescription
        {
            get
            {
                return string.Format("Зона расчета освещения {0}", this.AreaName);
            }
        }

        public double LpmAreaHeight
        {
            get
            {
                // The height is offset slightly, so 0.8 gives 0.801. The empty setter discards
                // assigned values, leaving WorkSurfaceHeight as the only source.
                return (this.WorkSurfaceHeight + 0.001);
            }
            set
            {
            }
        }

        [Reflection.PropertyOrder(0x65), Reflection.Property(Text="Высота рабочей поверхности, м", Category="2. Светотехнические характеристики"), UgoProperty]
        public double WorkSurfaceHeight
        {
            get
            {
                return this._workSurfaceHeight;
            }
            set
            {
                // No change notification is raised here, unlike AreaName.
                this._workSurfaceHeight = value;
            }
        }

        [Reflection.Property(Text="Площадь, м²", Category="1. Характеристики", ReadOnly=true), Reflection.PropertyOrder(0x65)]
        public double LightingAreaSquare
        {
            get
            {
                // The default divisor of 1000 is used when AcadUnitSize is zero or negative.
                double scaleFactor = 1000;
                if (base.AcadUnitSize > 0)
                {
                    scaleFactor = 1000 / base.AcadUnitSize;
                }
                // Area is divided by scaleFactor squared and rounded to two decimals. With unit
                // size 1, 2,500,000 gives 2.5. With unit size 10, scaleFactor is 100 and 25,000
                // also gives 2.5.
                return Math.Round(base.Area / (scaleFactor * scaleFactor), 2);
            }
        }

        public override string GetTooltipString()
        {
            // The area shown here is the already rounded value from LightingAreaSquare.
            return string.Format("Зона освещения {0}\nПлощадь {1}  м^2\nВысота рабочей поверхности {2} м", this.AreaName, this.LightingAreaSquare, this.WorkSurfaceHeight);
        }

        public override Enum Image => Galmeria.ObjectLib.WireCommon.Images.RoomCircle;

        public void AppendMnuCommands(ContextMnuCommandType menuType)
        {
            // If the service is unset or no project is open, nothing is added to the menu.
            if ((PmCalcLightService != null) && (CaeApplication.CurProject != null))
            {
                IAcadCommandRegisterService commands = ToolwareModule.AcadServices.Commands;
                if (menuType == ContextMnuCommandType.COMMON)
                {
                    commands.objCMenu_AddMenuItem(PmCalcLightService.CommandName, "Расчет освещенности: Точечный метод", ToolwareModule.ObjContextMenuProvider.GetNewCmdIndex(), false);
                    // The handler is registered only if none exists for the command name, so
                    // repeated menu builds don't stack duplicate handlers. The menu item itself is
                    // still added each time.
                    if (!((IAcadMnuHandler) ToolwareModule.MnuCommandHandler).isCommandHanlder(WiseObjectType.WO_UNKNOWN, PmCalcLightService.CommandName, null))
                    {
                        ToolwareModule.MnuCommandHandler.registerMnuCommand(new AcadMnuCommand(PmCalcLightService.CommandName, new AcadMnuCommandDelegate(LightingAreaContour.PmCalcLightService.CalcLight)));
                    }
                }
            }
        }

        public string ContourName
        {
            get
            {
                return this.AreaName;
            }
        }

        public Enum ContourImage
        {
            get
            {
                return Galmeria.ObjectLib.WireCommon.Images.LightingArea;
            }
        }

        public Enum CalcMethodImage
        {
            get
            {
                if (this.LumRoomData.PmCalcComplete)
                {
                    return Galmeria.ObjectLib.WireCommon.Images.Pm;
                }
                return Galmeria.ObjectLib.WireCommon.Images.Pm;
            }
        }

        public Visibility CalcImageVisibility
        {
            get
            {
                // Hidden rather than Collapsed keeps the image's layout space while no
                // point-method result exists.
                if (this.LumRoomData.PmCalcComplete)
                {
                    return Visibility.Visible;
                }
                return Visibility.Hidden;
            }
        }

		public event PropertyChangedEventHandler PropertyChanged;

        public void InvokePropertyChanged(PropertyChangedEventArgs e)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
