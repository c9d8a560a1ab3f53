// Stand-in for the CAD core: the drawing's layers (one table for all papers), each with its colour, visibility,
// plotting and line weight, and the colour saved from one layer to give to another.
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.Utils;

namespace WsAcadWrapper
{
    /// <summary>One layer of the drawing.</summary>
    public sealed class CadLayer
    {
        public CwColor Color;
        public bool Visible = true;
        public bool Plotable = true;
        public int Weight;
    }

    internal sealed partial class DrawService
    {
        private readonly Dictionary<string, CadLayer> _layers = new Dictionary<string, CadLayer>();
        private CwColor _savedColor;

        private CadLayer Layer(string layerName)
        {
            CadLayer layer;
            if (!_layers.TryGetValue(layerName, out layer))
                throw new KeyNotFoundException("No layer " + layerName);
            return layer;
        }

        bool IAcadDrawService.IsAcadLayer(string layerName) { return _layers.ContainsKey(layerName); }

        // A layer that exists already is not made again.
        bool IAcadDrawService.CreateAcadLayer(string layerName)
        {
            if (_layers.ContainsKey(layerName))
                return false;
            _layers.Add(layerName, new CadLayer());
            return true;
        }

        void IAcadDrawService.SetAcadLayerColor(string layerName, CwColor color) { Layer(layerName).Color = color; }
        void IAcadDrawService.SetAcadLayerVisibility(string layerName, bool isVis) { Layer(layerName).Visible = isVis; }
        void IAcadDrawService.SetAcadLayerPlotable(string layerName, bool isPlot) { Layer(layerName).Plotable = isPlot; }
        void IAcadDrawService.SetAcadLayerWeight(string layerName, int Weight) { Layer(layerName).Weight = Weight; }
        void IAcadDrawService.SaveLayerColor(string layerName) { _savedColor = Layer(layerName).Color; }
        void IAcadDrawService.SetSavedLayerColor(string layerName) { Layer(layerName).Color = _savedColor; }
        CwColor IAcadDrawService.GetAcadLayerColor(string layerName) { return Layer(layerName).Color; }
        bool IAcadDrawService.GetAcadLayerVisibility(string layerName) { return Layer(layerName).Visible; }
        bool IAcadDrawService.GetAcadLayerPlotable(string layerName) { return Layer(layerName).Plotable; }
        int IAcadDrawService.GetAcadLayerWeight(string layerName) { return Layer(layerName).Weight; }
    }
}
