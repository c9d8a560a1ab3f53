/*
 * Lazily builds the list of UGO type ids whose registered types implement ITraceObject. The list
 * is computed on first access and cached, so types registered afterwards are not included.
 */
using System.Collections.Generic;

namespace Galmeria.Acad
{
    public static class TraceIds
    {
        private static List<int> _traceUgoIds;

        public static List<int> TraceUgoIds
        {
            get { return _traceUgoIds ?? (_traceUgoIds = GetTraceIds()); }
        }

        private static List<int> GetTraceIds()
        {
            var lst = new List<int>();

            var t = typeof(ITraceObject);

            foreach (int ugoId in ToolwareModule.UgoTypes.GetTypeIds())
            {
                var type = ToolwareModule.UgoTypes.GetTypeById(ugoId);
                if (t.IsAssignableFrom(type))
                    lst.Add(ugoId);
            }

            return lst;
        }
    }
}
