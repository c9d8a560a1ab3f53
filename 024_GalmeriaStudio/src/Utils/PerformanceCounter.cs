using System.Runtime.InteropServices;

namespace Galmeria.Studio.Utils
{
    //Another more accurate approach to count work time.
    public class PerformanceCounter
    {
        private long freq, start, stop, time;

        // kernel32's QueryPerformanceCounter exists only on Windows (under Mono the call throws
        // EntryPointNotFoundException); Stopwatch reads that counter on Windows and a monotonic clock elsewhere.
        private static int QueryPerformanceFrequency(ref long frequency)
        {
            frequency = System.Diagnostics.Stopwatch.Frequency;
            return 1;
        }

        private static int QueryPerformanceCounter(ref long performanceCount)
        {
            performanceCount = System.Diagnostics.Stopwatch.GetTimestamp();
            return 1;
        }

        public PerformanceCounter()
        {
            // Zero means no hardware counter; throwing here keeps freq nonzero for the division in
            // Stop.
            if (QueryPerformanceFrequency(ref freq) == 0)
            {
                //frequency is 0, our console must be running on a machine with no hardware performance counter
                throw new PerformanceCounterException("High performance timers are not supported by the hardware.");
            }
        }

        public void Start()
        {
            // Only this run's endpoints are cleared; time keeps accumulating across runs until
            // Reset.
            start = 0;
            stop = 0;

            if (QueryPerformanceCounter(ref start) == 0) //==0,就计数失败了
                throw new PerformanceCounterException("High performance timers are not supported by the hardware.");
        }

        public void Stop()
        {
            if (QueryPerformanceCounter(ref stop) == 0)
                throw new PerformanceCounterException("High performance timers are not supported by the hardware.");

            // Multiplying first keeps precision: 25,000,000 ticks at freq 10,000,000 give 2500 ms.
            // Each run truncates, so runs under 1 ms add nothing.
            time += (stop - start) * 1000 / freq;
        }

        //Gets the current count in milliseconds.
        public int GetMs()
        {
            return (int)time;
        }

        public void Reset()
        {
            time = 0;
        }

    }
}
