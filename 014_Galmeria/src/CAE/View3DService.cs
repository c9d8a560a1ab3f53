/*
 * Switches the objects of the current sheet between 2D and 3D display, clears their 3D data, and
 * refreshes their 3D centers. The sheet's view mode is stored in paper data through CurrentView.
 * ChangeView flips that mode through Change3DView before walking the sheet's net, so every node
 * receives the new mode. All three passes skip nodes that are not AcadNode or are data objects,
 * and they open and close a separate wrapper for each node they edit. ChangeView and Update3D then
 * call Regen3D on each node and save the modified objects once at the end.
 */
using Galmeria.Acad;
using Galmeria.Common.Nets;
using Galmeria.ModuleBase;
using Galmeria.SCS;
using Galmeria.Utils;

namespace Galmeria.CAE
{
    /// <summary>
    /// Сервис для перехода на 3д вид
    /// </summary>
    public class View3DService : CwComponent
    {
        /// <summary>
        /// Текущий вид
        /// </summary>
        public ViewsEnum CurrentView
        {
            get
            {
                var pd = ToolwareModule.AcadServices.Project.getCurrentPaperData();

                // Если значения объекте еще не установлены, то устанавливаем 2D
                if (pd.PaperViewId == -1)
                    return ViewsEnum.TwoD;

                // Any stored value other than -1 is cast straight to ViewsEnum.
                return (ViewsEnum)pd.PaperViewId;
            }
            set
            {
                // The paper data is read, changed and handed back to setCurrentPaperData, so the
                // getter reads the new mode for the current sheet afterwards.
                var pd = ToolwareModule.AcadServices.Project.getCurrentPaperData();
                pd.PaperViewId = (int)value;
                ToolwareModule.AcadServices.Project.setCurrentPaperData(pd);
            }

        }

        /// <summary>
        /// Очищает 3д параметры объектов
        /// </summary>
        public void Clear3D()
        {
            using (GalvaRio.Utils.Cursor.SetCursor(BvCursors.Wait))
            {
                // The net is loaded here without a paper id and the loop has no paperId check, so
                // nodes are not limited to the current sheet as they are in ChangeView and
                // Update3D.
                var net = AcadNet.NewNet();
                net.Load();
                foreach (Galmeria.Common.Nets.INode node in net.Nodes)
                {
                    var acadNode = node as AcadNode;

                    // Nodes that are not AcadNode, and data objects, are skipped; only the
                    // remaining nodes have their wrapper flags reset.
                    if (acadNode == null || AcadObject.IsDataObject(acadNode.AcId))
                        continue;

                    using (var w = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
                    {
                        w.workWith(acadNode.AcId);
                        w.Open();
                        // Both Is3D and the stored views are cleared, and Close runs before the
                        // using block disposes the wrapper.
                        w.Is3D = false;
                        w.ClearViews();
                        w.Close();    
                    }
                }
            }
        }

        /// <summary>
        /// Изменить отображение объектов на 2Д и 3Д
        /// </summary>
        public void ChangeView()
        {
            using (GalvaRio.Utils.Cursor.SetCursor(BvCursors.Wait))
            {
                // The net is loaded for this paper id, and the loop still checks each node's
                // paperId, so only objects on the current sheet are touched.
                var paperID = ToolwareModule.AcadServices.Database.getCurrentPaperId();

                var net = AcadNet.NewNet();
                net.Load(paperID);

                // Изменяем вид листа между 2Д и 3Д
                var is3D = Change3DView();

                // The mode was toggled once before this loop, so every node gets the same is3D
                // value; toggling inside the loop would alternate the mode from node to node.
                foreach (Galmeria.Common.Nets.INode node in net.Nodes)
                {
                    var acadNode = node as AcadNode;

                    if (acadNode == null || acadNode.AcId.paperId != paperID || AcadObject.IsDataObject(acadNode.AcId))
                        continue;

                    // Пересчитываем длину пролета для верт трассы для вывода параметров в основную надпись
                    var node3D = acadNode as I3DRecalcHeightObject;
                    if (node3D != null)
                        node3D.RecalcHeight();


                    using (var w = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
                    {
                        w.workWith(acadNode.AcId);
                        w.Open();
                        w.Is3D = is3D;

                        // Set3DParams runs only when switching to 3D; switching back to 2D clears
                        // only Is3D and leaves Center3D and Height3D as they were.
                        if (w.Is3D)
                        {
                            Set3DParams(acadNode, w);
                        }

                        w.Close();
                    }
                    // Regen3D runs after Close for every node that passed the filter, in both
                    // modes.
                    acadNode.Regen3D();
                }

                net.SaveMeModifiedObjects();
            }

        }


        /// <summary>
        ///  Изменяет вид листа между 2Д и 3Д
        /// </summary>
        /// <returns></returns>
        private bool Change3DView()
        {
            // TwoD becomes ThreeD, and every other stored value, ThreeD included, becomes TwoD;
            // the return value is read back from paper data through the getter.
            CurrentView = (ViewsEnum)(CurrentView == ViewsEnum.TwoD ? (int)ViewsEnum.ThreeD : (int)ViewsEnum.TwoD);
            return CurrentView == ViewsEnum.ThreeD;
        }

        /// <summary>
        /// Установить параметры 3д
        /// </summary>
        /// <param name="acadNode"></param>
        /// <param name="wo"></param>
        private void Set3DParams(AcadNode acadNode, IWsWoWrapper wo)
        {
            // The three casts are checked in order and do not exclude one another, so a node that
            // is both an AcadVerticalTraceObject and an I3DRecalcHeightObject has Center3D written
            // twice and the later value is kept. Z is scaled as value * 1000 / AcadUnitSize: for
            // example, MountingHeight 2.5 gives 2500 with AcadUnitSize 1 and gives 2.5 with
            // AcadUnitSize 1000.
            var vo = acadNode as AcadVerticalTraceObject;
            if (vo != null)
                wo.Center3D = new Point3d(vo.Position.X, vo.Position.Y, vo.MountingHeight * 1000 / vo.AcadUnitSize);

            var vertScsTrace = acadNode as ScsTrace;
            // Height3D uses the same scaling: Height 3 with AcadUnitSize 10 gives 300.
            if (vertScsTrace != null)
                wo.Height3D = vertScsTrace.Height * 1000 / vertScsTrace.AcadUnitSize;

            var vertTrace = acadNode as I3DRecalcHeightObject;
            if(vertTrace != null)
                wo.Center3D = new Point3d(vertTrace.Position.X, vertTrace.Position.Y, vertTrace.MountingHeight * 1000 / acadNode.AcadUnitSize);

        }

        /// <summary>
        /// Изменение параметров 3д вида
        /// </summary>
        public void Update3D()
        {
            using (GalvaRio.Utils.Cursor.SetCursor(BvCursors.Wait))
            {
                var paperID = ToolwareModule.AcadServices.Database.getCurrentPaperId();

                var net = AcadNet.NewNet();
                net.Load(paperID);

                foreach (Galmeria.Common.Nets.INode node in net.Nodes)
                {
                    var acadNode = node as AcadNode;

                    if (acadNode == null || acadNode.AcId.paperId != paperID || AcadObject.IsDataObject(acadNode.AcId))
                        continue;

                    // Only I3DRecalcHeightObject nodes get a new Center3D. Its Z comes from
                    // DownHeight, so such a node must also implement ITraceVertical, or the cast
                    // throws InvalidCastException.
                    var node3D = acadNode as I3DRecalcHeightObject;
                    if (node3D != null)
                    {
                        using (var w = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
                        {
                            w.workWith(acadNode.AcId);
                            w.Open();

                            w.Center3D = new Point3d(node3D.Position.X, node3D.Position.Y, ((ITraceVertical)acadNode).DownHeight * 1000 / acadNode.AcadUnitSize);

                            w.Close();    
                        }
                    }

                    // Every filtered node is regenerated, whether or not its center changed.
                    acadNode.Regen3D();
                }

                net.SaveMeModifiedObjects();
            }
        }
    }
}
