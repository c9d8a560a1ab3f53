using System;

namespace Galmeria.DocumentReport
{
    /// <summary>
    /// A Word report cannot be prepared (no template given, or the template file is missing).
    /// </summary>
    public class MSWordReportException : Exception
    {
        public MSWordReportException(string message)
            : base(message)
        {
        }
    }
}
