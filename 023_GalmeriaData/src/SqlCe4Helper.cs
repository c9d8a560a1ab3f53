/*
 * Sets the process's PROCESSOR_ARCHITECTURE variable to AMD64 or x86 to match the running process,
 * and restores the earlier value on Dispose, so it belongs in a using block.
 */
using System;

namespace Galmeria.Data
{
    public class SqlCe4Helper : IDisposable
    {
        private readonly string _procArch;
        public SqlCe4Helper()
        {
            _procArch = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE");
            Environment.SetEnvironmentVariable("PROCESSOR_ARCHITECTURE", Environment.Is64BitProcess ? "AMD64" : "x86"); 
        }

        public void Dispose()
        {
            // If the variable was unset before, the saved value is null, and setting null removes
            // the variable.
            Environment.SetEnvironmentVariable("PROCESSOR_ARCHITECTURE", _procArch);
        }
    }
}
