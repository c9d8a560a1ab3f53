/*
 * Extends a command's diagnostics with totals collected over several runs. ExecuteCount is the
 * divisor for the averages.
 */
using System;

namespace Galmeria.Utils
{
    public class CommandAverageDiagnosticInfo : CommandDiagnosticInfo
    {
        public CommandAverageDiagnosticInfo(string commandName) : base(commandName)
        {
        }

        public double MinMemoryUsed { get; set; }

        public double MaxMemoryUsed { get; set; }

        public double TotalMemoryUsed { get; set; }

        public int ExecuteCount { get; set; }

        public double MaxMemoryUsedPrp
        {
            // Dividing by 1024 twice and rounding to 2 places turns 3145728 into 3.0.
            get { return Math.Round(this.MaxMemoryUsed / 1024.0 / 1024, 2); }
        }

        public double MinMemoryUsedPrp
        {
            get { return Math.Round(this.MinMemoryUsed / 1024.0 / 1024, 2); }
        }

        public double TotalMemoryUsedPrp
        {
            get { return Math.Round(this.TotalMemoryUsed / 1024.0 / 1024, 2); }
        }

        public double AverageMemoryUsedPrp
        {
            // Averages divide by ExecuteCount first: Total 31457280 over 3 runs gives 10485760,
            // shown as 10.0. A count of 0 gives Infinity or NaN, not an exception.
            get { return Math.Round(this.TotalMemoryUsed/this.ExecuteCount / 1024.0 / 1024, 2); }
        }

        public double AverageManagedMemoryUsedPrp
        {
            get { return Math.Round(this.ManagedMemoryUsed/this.ExecuteCount / 1024.0 / 1024, 2); }
        }

        public double AverageUnManagedMemoryUsedPrp
        {
            get { return Math.Round(this.UnManagedMemoryUsed/this.ExecuteCount / 1024.0 / 1024, 2); }
        }
    }
}
