/*
 * Supplies UGO-list rows for traces. It collects the canals of the trace objects in the list,
 * grouped into cable, gutter and tube canals, and keeps one canal per DbId within each group. It
 * emits one row per kept canal: cable canals first, then gutters, then tubes. It reports support
 * for a single device id only.
 */
using System.Collections.Generic;
using Galmeria.CAE.Report.UgoList;
using Galmeria.Acad;

namespace Galmeria.SCS
{
    public sealed class ScsUgoListTraceDataProvider : IUgoListCustomDataProvider
    {
        IEnumerable<UgoDataRow> IUgoListCustomDataProvider.GetRecordsData( IList<AcadObject> list )
        {
            List<UgoDataRow> res = new List<UgoDataRow>();

            List<ScsGutterCanal> gutterCabelCanales = new List<ScsGutterCanal>();
            List<ScsCabelCanal> cabelCanales = new List<ScsCabelCanal>();
            List<ScsTubeCanal> tubeCanales = new List<ScsTubeCanal>();

            foreach( AcadObject obj in list )
            {
                ScsTrace trace = obj as ScsTrace;
                if( trace != null )
                {
                    ScsCanal canal = trace.Canal;
                    // These checks are not exclusive, so a canal that is of more than one of these
                    // types is added to each matching list.
                    if( canal is ScsCabelCanal ) cabelCanales.Add( canal as ScsCabelCanal );
                    if( canal is ScsGutterCanal ) gutterCabelCanales.Add( canal as ScsGutterCanal );
                    if( canal is ScsTubeCanal ) tubeCanales.Add( canal as ScsTubeCanal );
                }
            }

            // Duplicates are dropped per group; the first canal seen with a given DbId is kept.
            Dictionary<int, ScsCabelCanal> cabelCanalDic = CreateDic( cabelCanales );
            Dictionary<int, ScsGutterCanal> cabelGutterCanalDic = CreateDic( gutterCabelCanales );
            Dictionary<int, ScsTubeCanal> cabelTubeCanalDic = CreateDic( tubeCanales );

            ProcessCanal( cabelCanalDic, res );
            ProcessCanal( cabelGutterCanalDic, res );
            ProcessCanal( cabelTubeCanalDic, res );

            return res;
        }

        private void ProcessCanal<T>( Dictionary<int, T> cableCanalDic, List<UgoDataRow> res ) where T : ScsCanal
        {
            foreach( T canal in cableCanalDic.Values )
            {
                UgoDataRow row = new UgoDataRow()
                {
                    UgoObject = canal.ParentObject,
                    IsTrace = true,
                    CustomProvider = this,
                };

                row.Description = canal.Db.DbName;
                string dbDescription = canal.Db.DbDescription;
                // With name "A" and description "B" the row reads "A, B". With a blank name it
                // reads just "B", and with a blank description just "A".
                if( !string.IsNullOrWhiteSpace( dbDescription ) )
                {
                    if( !string.IsNullOrWhiteSpace( row.Description ) ) row.Description += ", ";
                    row.Description += dbDescription;
                }
                res.Add( row );
            }
        }

        private Dictionary<int, T> CreateDic<T>( List<T> cableCanal ) where T : ScsCanal
        {
            Dictionary<int, T> cableCanalDic = new Dictionary<int, T>();

            foreach( T canal in cableCanal )
            {
                if( !cableCanalDic.ContainsKey( canal.DbId ) )
                {
                    cableCanalDic.Add( canal.DbId, canal );
                }
            }
            return cableCanalDic;
        }


        bool IUgoListCustomDataProvider.Supports( int deviceId )
        {
            return deviceId == 2001;
        }
    }
}
