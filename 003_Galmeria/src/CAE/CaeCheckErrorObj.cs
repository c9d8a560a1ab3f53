using System.Collections.Generic;
using Galmeria.Acad;

namespace Galmeria.CAE
{
    /// <summary>
    /// One error a check found: its message and the drawing objects it concerns (the check's window selects and
    /// highlights them, and an auto-repair works on them).
    /// </summary>
    public class CaeCheckErrorObj
    {
        private readonly List<AcadObject> _errorObject = new List<AcadObject>();

        public CaeCheckErrorObj(string errorMsg)
        {
            ErrorMsg = errorMsg;
            IsNotRepaired = true;
        }

        public string ErrorMsg { get; private set; }

        public List<AcadObject> ErrorObject
        {
            get { return _errorObject; }
        }

        /// <summary>True until an auto-repair has dealt with the error.</summary>
        public bool IsNotRepaired { get; set; }

        /// <summary>Whether all the error's objects are still in the drawing.</summary>
        public bool IsAliveObject
        {
            get { return _errorObject.TrueForAll(obj => obj != null && obj.IsObjectAlive); }
        }

        public void AddErrorObj(IAcadObject obj)
        {
            _errorObject.Add((AcadObject)obj);
        }

        public override string ToString()
        {
            return ErrorMsg;
        }
    }
}
