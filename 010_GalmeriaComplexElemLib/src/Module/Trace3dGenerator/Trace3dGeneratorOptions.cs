using System.Xml.Serialization;
using Galmeria.Acad;
using Galmeria.Reflection;
using Galmeria.Utils;

namespace Galmeria.ComplexElemLib.Module.Trace3dGenerator
{
    /// <summary>
    /// The settings of the 3-D trace generator (kept in Trace3dGeneratorSettings.config) and, for one run, the traced
    /// segment's kind and the drawing unit. The Create*/Configurate* hooks let an application build its own bends and
    /// straight pieces; without them the library's tube or profile elements are used and sized from the canal.
    /// </summary>
    public class Trace3dGeneratorOptions : ISettingItem
    {
        public Trace3dGeneratorOptions()
        {
            DrawType = TraceDrawType.SOLID;
            DrawUgoType = UgoDrawType.BOX;
            UgoBoxSize = 300;
        }

        public string SettingName
        {
            get { return Trace3dGenerator.Trace3DFile; }
        }

        [Property(Text = "Вид трассы")]
        public TraceDrawType DrawType { get; set; }

        [Property(Text = "Вид УГО")]
        public UgoDrawType DrawUgoType { get; set; }

        [Property(Text = "Размер куба УГО, мм")]
        public double UgoBoxSize { get; set; }

        [Property(Text = "В новом чертеже")]
        public bool IsNewDrawing { get; set; }

        /// <summary>The kind of the segment being generated (set for each segment).</summary>
        [XmlIgnore]
        public Trace3dGeneratorTraceType TraceType { get; set; }

        /// <summary>Millimetres per drawing unit of the current paper (set for each run).</summary>
        [XmlIgnore]
        public double AcadUnitSize { get; set; }

        [XmlIgnore]
        public CreateBendDelegate CreateBendHandler { get; set; }

        [XmlIgnore]
        public ConfigurateBendDelegate ConfigurateBendHandler { get; set; }

        [XmlIgnore]
        public CreateStraightSectionDelegate CreateStraightSectionHandler { get; set; }

        [XmlIgnore]
        public ConfigurateStraightSectionDelegate ConfigurateStraightSectionHandler { get; set; }

        /// <summary>A bend at the position: the hook's, else the library's 3-D bend.</summary>
        public CwElemBendBase CreateBend(ITraceSegment traceSeg, Point3d position)
        {
            if (CreateBendHandler != null)
                return CreateBendHandler(traceSeg);
            return ToolwareModule.ObjFactory.CreateComplexElement(typeof(CwElem3DBendProfile), position) as CwElemBendBase;
        }

        public void ConfigurateBend(ITraceSegment traceSeg, CwElemBendBase bend)
        {
            if (ConfigurateBendHandler != null)
                ConfigurateBendHandler(traceSeg, bend);
        }

        /// <summary>A straight piece at the position: the hook's, else a tube or a profile as the segment is.</summary>
        public CwElemStraightSectionBase CreateTrace(ITraceSegment traceSeg, Point3d position)
        {
            if (CreateStraightSectionHandler != null)
                return CreateStraightSectionHandler(traceSeg);
            var type = TraceType == Trace3dGeneratorTraceType.Profile ? typeof(CwElem3DProfile) : typeof(CwElem3DTube);
            return ToolwareModule.ObjFactory.CreateComplexElement(type, position) as CwElemStraightSectionBase;
        }

        /// <summary>Sizes the piece's branches from the canal: its diameter for a round one, else its width and height.</summary>
        public void ConfigurateTrace(ICanalGeomProvider canalGeom, CwElemStraightSectionBase trace)
        {
            foreach (Branch branch in trace.Branches)
            {
                if (trace.IsCircle)
                {
                    branch.Radius = canalGeom.CanalGeomD / 2;
                }
                else
                {
                    branch.Width = canalGeom.CanalGeomW;
                    branch.Height = canalGeom.CanalGeomH;
                }
            }
        }
    }
}
