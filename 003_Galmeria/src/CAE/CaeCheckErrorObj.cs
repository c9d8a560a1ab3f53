using System.Collections.Generic;
using Galmeria.Acad;

namespace Galmeria.CAE
{
    /// <summary>
    /// One error a check found: its message and the drawing objects it concerns.
    /// </summary>
    public class CaeCheckErrorObj
    {
        private readonly List<object> _errorObjects = new List<object>();

        public CaeCheckErrorObj(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }

        /// <summary>The first object of the error (the one selected on the drawing), or null.</summary>
        public object ErrorObject
        {
            get { return _errorObjects.Count == 0 ? null : _errorObjects[0]; }
        }

        public List<object> ErrorObjects
        {
            get { return _errorObjects; }
        }

        public void AddErrorObj(object obj)
        {
            _errorObjects.Add(obj);
        }

        public override string ToString()
        {
            return Message;
        }
    }
}
