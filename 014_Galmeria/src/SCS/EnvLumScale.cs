/*
 * Holds the fixed illumination scale as one slash-separated string with comma decimals, read
 * through the static LumScaleString property.
 */
using Galmeria.Studio.Utils;

namespace Galmeria.SCS
{
    /// <summary>
    /// Шкала освещенности
    /// </summary>
    public class EnvLumScale
    {
        private static string _lumScaleString = "0,2/0,3/0,5/1/2/3/4/5/6/7/10/15/20/30/50/75/100/150/200/300/400/500/600/750/1000/1250/1500/2000/2500/3000/3500/4000/4500/5000";

        public static string LumScaleString
        {
            get
            {
                return _lumScaleString;
            }
        }
    }
}
