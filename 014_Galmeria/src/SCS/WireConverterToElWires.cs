/*
 * Converts old control and info cable references into power-type electrical wire ids, using two
 * static maps from old ids to new ids. ConvertProject does nothing when both maps are empty.
 * Otherwise it first rewrites the cables on trace segment objects, then the control ports in the
 * net, saving the modified objects after each pass. Clear replaces both maps with new empty ones.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.Common.Nets;

namespace Galmeria.SCS
{
    /// <summary>
    /// Конвертер старых электрических проводников в новые Эл проводники.
    /// </summary>
    public class WireConverterToElWires
    {
        /// <summary>
        /// Карта соответствия контрольных id линий к Id элктрических линий . (ControlId = ElId)
        /// </summary>
        public static Dictionary<int, int> ControlsIdCashe = new Dictionary<int, int>();
        /// <summary>
        /// Same kind of map for info (cord) lines, keyed by the old InfoDbId.
        /// </summary>
        static public Dictionary<int, int> CordIdCashe = new Dictionary<int, int>();

        /// <summary>
        /// The dictionaries are replaced rather than emptied, so code still holding the old
        /// instances keeps their contents.
        /// </summary>
        static public void Clear()
        {
            ControlsIdCashe = new Dictionary<int, int>();
            CordIdCashe = new Dictionary<int, int>();
        }

        /// <summary>
        /// True when either map has entries.
        /// </summary>
        public bool NeedConversion()
        {
            if( ControlsIdCashe.Count == 0 && CordIdCashe.Count == 0 ) return false;
            return true;
        }

        public void ConvertProject( AcadNet net )
        {
            if( ControlsIdCashe.Count == 0 && CordIdCashe.Count == 0 ) return;

            ConvertCableSegments( net );
            ConvertControlPorts( net );
        }

        private static void ConvertControlPorts( AcadNet net )
        {
            foreach( Galmeria.Common.Nets.INode node in net.Nodes )
            {
                ElControlPort port = node as ElControlPort;

                if( port != null )
                {
                    // Power ports are left as they are, and other cable types pass through this
                    // switch unchanged.
                    switch( port.CableType )
                    {
                        case CableTypeEnum.POWER: break;
                        case CableTypeEnum.CONTROL:

                            int controlWireId = -1;
                            // Control ports are looked up by UsingCableId. With the map {5: 12}, a
                            // port with UsingCableId 5 gets DbId 12. A miss sets DbId to -1, and
                            // the type still becomes POWER.
                            if( ControlsIdCashe.TryGetValue( port.UsingCableId, out controlWireId ) )
                            {
                                port.DbId = controlWireId;
                                port.Modify();
                            }
                            else
                            {
                                port.DbId = -1;
                                port.Modify();
                            }

                            port.CableType = CableTypeEnum.POWER;
                            break;
                        case CableTypeEnum.INFO:

                            int cordWireId = -1;
                            // Info ports are looked up by InfoDbId instead, with the same -1
                            // result on a miss.
                            if( CordIdCashe.TryGetValue( port.InfoDbId, out cordWireId ) )
                            {
                                port.DbId = cordWireId;
                                port.Modify();
                            }
                            else
                            {
                                port.DbId = -1;
                                port.Modify();
                            }

                            port.CableType = CableTypeEnum.POWER;
                            break;
                    }
                }
            }

            net.SaveMeModifiedObjects();
        }

        private static void ConvertCableSegments( AcadNet net )
        {
            List<GlobalId> gIds = new List<GlobalId>();

            // Проверим TraceSegments
            foreach( int dwgId in TraceIds.TraceUgoIds )
            {
                gIds.AddRange( ToolwareModule.AcadServices.Bank.getBankColl( dwgId ) );
            }

            foreach( GlobalId gId in gIds )
            {
                AcadObject acadObj = net.OpenObject( gId );
                // Objects that cannot be opened or are not trace segments are skipped.
                if( acadObj != null )
                {
                    IScsWireTraceSegment traceSegment = acadObj as IScsWireTraceSegment;
                    if( traceSegment != null )
                    {
                        foreach( ScsSegmentCable cable in traceSegment.RouteCables )
                        {
                            switch( cable.CableType )
                            {
                                case CableTypeEnum.POWER: break;
                                case CableTypeEnum.CONTROL:

                                    int controlWireId = -1;
                                    if( ControlsIdCashe.TryGetValue( cable.ControlDbId, out controlWireId ) )
                                    {
                                        cable.DbId = controlWireId;
                                        // The owning object is marked modified, since the cable is
                                        // stored as part of it.
                                        acadObj.Modify();
                                    }
                                    else
                                    {
                                        cable.DbId = -1;
                                        acadObj.Modify();
                                    }

                                    cable.CableType = CableTypeEnum.POWER;
                                    break;
                                case CableTypeEnum.INFO:
                                    
                                    int cordWireId = -1;
                                    if( CordIdCashe.TryGetValue( cable.InfoDbId, out cordWireId ) )
                                    {
                                        cable.DbId = cordWireId;
                                        acadObj.Modify();
                                    }
                                    else
                                    {
                                        cable.DbId = -1;
                                        acadObj.Modify();
                                    }

                                    cable.CableType = CableTypeEnum.POWER;
                                    break;
                                default:
                                    // An unknown cable type aborts the pass with an exception
                                    // before anything is saved.
                                    throw new ArgumentOutOfRangeException();
                            }
                        }
                    }
                }
            }

            net.SaveMeModifiedObjects();
        }
    }
}
