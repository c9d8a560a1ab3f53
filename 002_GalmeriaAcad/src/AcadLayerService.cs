/*
 * Assigns drawing layers to nodes and creates a missing layer in the drawing before assigning it.
 * SetObjectLayer(node, layer) calls CreateLayer(paperId, layer), which can switch the active
 * database to the node's paper for the duration of the call. SetObjectLayer(id) works in whatever
 * database is current and uses CurrentLayer. Both paths check that the layer exists, create it
 * through the private CreateLayer(layer), check again, and only then write the layer name to the
 * node.
 */
using System;
using Galmeria.Utils;
using Galmeria.Platform.ModuleBase;

namespace Galmeria.Acad
{
    public class AcadLayerService : Galmeria.ModuleBase.CwComponent
    {
        [NotCheckedFieldOrPropCwComponent]
        AcadSystemLayer _curLayer;

        public AcadLayerService()
        {
            _curLayer = null;
        }

        public AcadSystemLayer CurrentLayer 
        { 
            get { return _curLayer; } 
            set { _curLayer = value; } 
        }

        public void SetObjectLayer(AcadNode node, AcadSystemLayer nodeLayer)
        {
            if(node == null)
            {
                return;
            }
            if (nodeLayer == null)
            {
                return;
            }

            // The layer name is written to the node only when the layer exists after the call,
            // whether it existed before or was just created.
            bool created = CreateLayer(node.AcId.paperId, nodeLayer);
            if (created)
            {
                node.LayerName = nodeLayer.LayerName;
            }
        }

        public bool CreateLayer(int paperId, AcadSystemLayer nodeLayer)
        {
            bool ret = true;
            try
            {
                // A negative paper id means staying in the current database; the finally block
                // uses the same test so setDataBase and remDataBase stay paired even when an
                // exception is thrown.
                if (paperId >= 0)
                {
                    ToolwareModule.AcadServices.Database.setDataBase(paperId);
                }

                if (string.IsNullOrEmpty(nodeLayer.LayerName))
                {
                    // This changes the caller's layer object, so a node given an unnamed layer
                    // ends up on layer "0".
                    nodeLayer.LayerName = "0";
                }

                if (!ToolwareModule.AcadServices.DrawService.IsAcadLayer(nodeLayer.LayerName))
                {
                    CreateLayer(nodeLayer);

                    // The private CreateLayer logs and swallows its own failures, so existence is
                    // checked again here to report success.
                    if (!ToolwareModule.AcadServices.DrawService.IsAcadLayer(nodeLayer.LayerName))
                    {
                        ret = false;
                    }
                }
            }
            finally
            {
                if (paperId >= 0)
                {
                    ToolwareModule.AcadServices.Database.remDataBase();
                }
            }
            return ret;
        }

        public void SetObjectLayer(GlobalId id)
        {
            if (_curLayer == null)
            {
                return;
            }
            if (id.IsNull)
            {
                return;
            }

            AcadNode node = AcadNet.NewNet().OpenObject(id) as AcadNode;

            if(node == null)
            {
                return;
            }

            // Unlike the paper-id path, this path neither switches databases nor replaces an empty
            // layer name.
            if (!ToolwareModule.AcadServices.DrawService.IsAcadLayer(_curLayer.LayerName))
            {
                CreateLayer(_curLayer);

                if (!ToolwareModule.AcadServices.DrawService.IsAcadLayer(_curLayer.LayerName))
                {
                    return;
                }
            }

            node.LayerName = _curLayer.LayerName;
        }

        void CreateLayer(AcadSystemLayer layer)
        {
            try
            {
                // If the layer cannot be created, no color, plot or weight settings are applied.
                if (!ToolwareModule.AcadServices.DrawService.CreateAcadLayer(layer.LayerName))
                {
                    return;
                }
                // A color equal to CwColor(0, 0, 0, 0) leaves the layer's color as it was created.
                if (layer.LayerColor != new CwColor(0, 0, 0, 0))
                {
                    ToolwareModule.AcadServices.DrawService.SetAcadLayerColor(layer.LayerName, layer.LayerColor);
                }
                ToolwareModule.AcadServices.DrawService.SetAcadLayerPlotable(layer.LayerName, layer.IsPrintable);
                // LineWeigh.Default leaves the weight unset; any other value is passed as its
                // integer enum value.
                if (layer.LineWeigh != LineWeigh.Default)
                {
                    ToolwareModule.AcadServices.DrawService.SetAcadLayerWeight(layer.LayerName, (int)layer.LineWeigh);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged with the layer name and not rethrown; callers detect
                // failure through the IsAcadLayer re-check.
                Studio.Utils.ExceptionLogger.Log(ex,
                    "IncorrectLayerName: " + layer.LayerName);
            }
        }
    }

}
