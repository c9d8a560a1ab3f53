/*
 * Stress-tests memory reporting by allocating large byte blocks until the runtime throws
 * OutOfMemoryException, recording diagnostics stats when the low-memory check first fails and
 * again at the exception, then releasing everything and showing both in a message box. Each
 * MemLargeObject holds 20 arrays of 51,200 bytes, 1,024,000 bytes in all, and _largeObjects keeps
 * them reachable until Free clears it.
 */
using System.Collections.Generic;
using GalvaRio;
using static GalvaRio.Utils;

namespace Galmeria.Utils
{
    public class CwMemAllocator
    {
        List<MemLargeObject> _largeObjects = new List<MemLargeObject>();

        //--------------------------------------------------------------------
        public void TestMemoryWarning()
        {
            string lastMemInfo = string.Empty;
            string exceptionMemInfo = string.Empty;
            // These 30 objects, about 30.7 MB, are held locally and dropped in the catch, which
            // frees room for the stats call and the message box once allocation is exhausted.
            List<MemLargeObject> objs = new List<MemLargeObject>();
            for (int i = 0; i < 30; i++)
            {
                objs.Add(new MemLargeObject());
            }

            try
            {
                while (true)
                {
                    MemAlloc(25);
                    // Only the first failed MemoryEnough check is recorded; afterwards lastMemInfo
                    // is non-empty, the check is skipped and allocation simply continues.
                    if (string.IsNullOrEmpty(lastMemInfo))
                    {
                        if (!DiagnosticsService.MemoryEnough())
                        {
                            lastMemInfo = DiagnosticsService.GetStatsString();
                            DiagnosticsService.ShowOutOfMemoryWarning(DiagnosticsService.Is3GSupportOn);
                            DiagnosticsService.ShowOutOfMemoryWarning(true);
                            DiagnosticsService.ShowOutOfMemoryWarning(false);
                        }
                    }
                }
            }
            catch (System.OutOfMemoryException)
            {
                objs.Clear();
                exceptionMemInfo = DiagnosticsService.GetStatsString();
                Free();
            }
            MessageBox.Show(string.Format("MemWarning: {0}\nOutMemExc: {1}", lastMemInfo, exceptionMemInfo));

        }

        //--------------------------------------------------------------------
        public void MemAlloc(int mbCount)
        {
            // mbCount counts MemLargeObject instances of 1,024,000 bytes each, so MemAlloc(25)
            // adds 25,600,000 bytes per pass.
            for (int i = 0; i < mbCount; ++i)
            {
                _largeObjects.Add(new MemLargeObject());
            }
        }

        //--------------------------------------------------------------------
        public void Free()
        {
            _largeObjects.Clear();
        }

        //--------------------------------------------------------------------
        class MemLargeObject
        {
            public List<MemByteAllocArray> _arrs = new List<MemByteAllocArray>();

            public MemLargeObject()
            {
                for (int i = 0; i < 20; ++i)
                {
                    _arrs.Add(new MemByteAllocArray());
                }
            }
        }

        //--------------------------------------------------------------------
        class MemByteAllocArray
        {
            byte[] _bytes;

            public MemByteAllocArray()
            {
                _bytes = new byte[50 * 1024];
            }

            public byte[] Bytes
            {
                get
                {
                    return _bytes;
                }
            }
        }
    }
}
