
/*
 * Abstract part of a view that carries three rotation angles, alpha, beta and gamma, fixed at
 * construction and defaulting to 0.0. It also carries a 3D rotation flag and a layer name that
 * defaults to an empty string and stays settable. Derived classes apply the part to a wrapper
 * through SetViewPart.
 */
namespace Galmeria.Acad
{
    public abstract class ViewPart : IViewPart
    {
        public abstract void SetViewPart(IWsWoWrapper woWrap);

        private readonly double _alphaRot;
        private readonly double _betaRot;
        private readonly double _gammaRot;
        private readonly bool _is3DRotateByUgo;
        protected ViewPart(bool rotate3DByUgo,
                           double alphaRot = 0.0, double betaRot = 0.0, double gammaRot = 0.0, string layerName="")
        {
            _is3DRotateByUgo = rotate3DByUgo;
            _alphaRot = alphaRot;
            _betaRot = betaRot;
            _gammaRot = gammaRot;
            LayerName = layerName;
        }

        public string LayerName { get; set; }

        public double AlphaRot
        {
            get { return _alphaRot; }
        }

        public double BetaRot
        {
            get { return _betaRot; }
        }

        public double GammaRot
        {
            get { return _gammaRot; }
        }

        public bool Is3DRotateByUgo
        {
            get { return _is3DRotateByUgo; }
        }
    }
}
