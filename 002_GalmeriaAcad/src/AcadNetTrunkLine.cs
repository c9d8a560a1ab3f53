/*
 * Holds one riser of a trunk line: a settable trunk name, a post flag and a list of IAcadTrace
 * pipes. The list has no setter, so callers add and remove pipes on the list itself.
 */
using System.Collections.Generic;

using Galmeria.Reflection;
using Galmeria.Data;

namespace Galmeria.Acad
{
    /// <summary>
    /// Описывает единичный стояк линии магистрали
    /// </summary>
    public class AcadNetTrunkLine
    {

        string _trunkName;
        public string TrunkName
        {
            get { return _trunkName; } 
            set { _trunkName = value; }
        }

        List<IAcadTrace> _pipes = new List<IAcadTrace>();
        public List<IAcadTrace> Pipes
        {
            get { return _pipes; }
        }

        bool _isPost;
        public bool IsPost
        {
            get { return _isPost; }
            set { _isPost = value; }
        }

    }
}
