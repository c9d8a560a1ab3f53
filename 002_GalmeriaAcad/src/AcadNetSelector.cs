/*
 * Collects the drawing objects that belong to one network and puts the ones on the current paper
 * into the selection set. A fresh AcadNet is loaded through NetBuilder2D. The edge builder walks
 * that net from a start object, and an AcadNetSelectIterator gathers the joints it reaches. The
 * nodes and connectors of those joints are keyed by global id in a sorted list. The list is then
 * widened with their owning complexes and their notes, and optionally reduced to objects that have
 * no complex owner. Finally the ids are filtered to the current paper and mapped to drawing
 * ObjectIds.
 */
using System.Collections.Generic;
using Galmeria.Common.Nets;

namespace Galmeria.Acad
{
    public class AcadNetSelector : ModuleBase.CwComponent
    {
        /// <summary>
        /// If nothing is picked, selectNet returns an empty list, and SetObjectsSS receives an
        /// empty array.
        /// </summary>
        public void SelectNetOnScreenByUser()
        {
            var idList = selectNet();

            var paperIdList = GetCurrentPaperObjects(idList);
            var arx  = ToolwareModule.ArxService;

            var lst = new List<ObjectId>();

            foreach (var d in paperIdList)
            {

                // A global id with no drawing object maps to a null ObjectId and is left out of
                // the selection.
                ObjectId id = arx.getObjectIdByGlobalId(d);
                if (!id.IsNull)
                    lst.Add(id);
            }

            ToolwareModule.AcadServices.DrawService.SetObjectsSS(lst.ToArray());
        }

        /// <summary>
        /// Same flow as the user-driven variant, but it starts from a given id and always applies
        /// the owner filter of GetForSelectionSet.
        /// </summary>
        public void SelectNetOnScreenByDevice(GlobalId inputId)
        {
            var idList = selectNet(inputId, true);

            var paperIdList = GetCurrentPaperObjects(idList);
            var arx  = ToolwareModule.ArxService;

            var lst = new List<ObjectId>();

            foreach (var d in paperIdList)
            {

                ObjectId id = arx.getObjectIdByGlobalId(d);
                if (!id.IsNull)
                    lst.Add(id);
            }

            ToolwareModule.AcadServices.DrawService.SetObjectsSS(lst.ToArray());
        }

        /// <summary>
        /// Keeps the input order and keeps only ids whose paperId equals the current paper's. Empty
        /// input gives an empty list.
        /// </summary>
        public List<GlobalId> GetCurrentPaperObjects(IList<GlobalId> woList)
        {
            var data = ToolwareModule.AcadServices.Project.getCurrentPaperData();
            var lst = new List<GlobalId>();
            foreach (var id in woList)
            {
                if (id.paperId == data.PaperId)
                    lst.Add(id);
            }

            return lst;
        }

        public IList<GlobalId> selectNet()
        {
            GlobalId inputId = ToolwareModule.AcadServices.Selection.selectWo("\nУкажите объект сети");
            // A null pick returns at once, before any net is built or loaded.
            if (inputId.IsNull) return new List<GlobalId>();

            return selectNet(inputId, true);
        }

        /// <summary>
        /// Each call builds and loads its own AcadNet. The list overloads load one net and reuse it
        /// for every start id.
        /// </summary>
        public IList<GlobalId> selectNet(GlobalId id, bool isSelectionSet)
        {
                AcadNet net = AcadNet.NewNet();
                ToolwareModule.NetBuilder2D.Load(net,true);
                return SelectNetByObject(id, isSelectionSet, net);
        }

        public List<IList<GlobalId>> selectNet(AcadNet workNet,List<GlobalId> inputIds, bool isSelectionSet)
        {
            return SelectNetPrivate(workNet, inputIds, isSelectionSet);
        }


        public List<IList<GlobalId>> selectNet(List<GlobalId> inputIds, bool isSelectionSet)
        {
            AcadNet net = AcadNet.NewNet();
            ToolwareModule.NetBuilder2D.Load(net, true);
            return SelectNetPrivate(net,inputIds, isSelectionSet);
        }

        /// <summary>
        /// The result has one list per input id, in input order. A duplicated input id produces a
        /// repeated list.
        /// </summary>
        private List<IList<GlobalId>> SelectNetPrivate(AcadNet workNet, List<GlobalId> inputIds, bool isSelectionSet)
        {
            var result = new List<IList<GlobalId>>();

            foreach (var id in inputIds)
            {
                var ids = SelectNetByObject(id, isSelectionSet, workNet);
                result.Add(ids);
            }


            return result;
        }

        private IList<GlobalId> SelectNetByObject(GlobalId id, bool isSelectionSet,
                                                  AcadNet net)
        {
            List<AcadObject> nodes = new List<AcadObject>(); 

            // An id that the net cannot open gives an empty list rather than the start object.
            AcadObject o = net.OpenObject(id);
            if (o == null) return new List<GlobalId>();

            nodes.Add(o);

            var iter = new AcadNetSelectIterator(net, null);

            ToolwareModule.NetEdgeBuilder.processNet(net, iter, nodes.ToArray());

            var joints = iter.NetJoints;
            // When no joints are reached, only the start object is returned, even if
            // isSelectionSet is true.
            if (joints.Count == 0) return new List<GlobalId>() {o.AcId};

            var woList = GetWoList(joints);
            AppendComplexOwners(woList);//добавляем элементы разделенные по границе АР (колодца)
            // Notes are gathered after complex owners are added, so notes attached to those owners
            // are included as well.
            AppendObjectAttributes(woList, net);

            if (isSelectionSet)
            {
                // SortedList.Keys is returned, so the ids come out in GlobalId sort order rather
                // than in walk order.
                return GetForSelectionSet(woList).Keys;
            }
            else
            {
                return woList.Keys;
            }
        }


        /// <summary>
        /// Keeps only objects with no ComplexOwner. For example, node N inside complex C1 inside C2
        /// gives woList {N, C1, C2}, and the result is {C2}.
        /// </summary>
        public SortedList<GlobalId, AcadNode> GetForSelectionSet(SortedList<GlobalId, AcadNode> woList)
        {
            var result = new SortedList<GlobalId, AcadNode>();



            foreach (var o in woList.Values)
            {
                if (o.ComplexOwner == null)
                    result.Add(o.AcId, o);
            }

            return result;
        }



        private SortedList<GlobalId, AcadNode> GetWoList(List<IJointObject> joints)
        {
            var woList = new SortedList<GlobalId, AcadNode>();

            // Every joint must be a Node, because the foreach cast throws for any other
            // IJointObject.
            foreach (Node joint in joints)
            {
                foreach (Node node in joint.Nodes)
                {
                    var n = node as AcadNode;

                    if (n != null)
                    {
                        var id = n.AcId;
                        // Objects with a null id are skipped. When an id appears again through
                        // another joint, the first entry is kept.
                        if (!id.IsNull && !woList.ContainsKey(n.AcId))
                        {
                            woList.Add(n.AcId, n);
                        }
                    }

                }

                // The connector of each edge is collected too, not only the joints' own nodes.
                foreach (Edge edge in joint.Edges)
                {
                    var m = edge.Connector as AcadNode;
                    if (m != null)
                    {
                        if (!m.AcId.IsNull && !woList.ContainsKey(m.AcId))
                        {
                            woList.Add(m.AcId, m);
                        }
                    }
                }
            }

            return woList;
        }

        private void AppendComplexOwners(SortedList<GlobalId, AcadNode> woList)
        {
            // Owners are gathered in a separate list first, because adding to woList while it is
            // being enumerated would throw.
            var l = new SortedList<GlobalId, AcadNode>();

            foreach (var n in woList.Values)
            {
                var path = new List<AcadComplex>();
                GetComplexList(n, path);

                foreach (var m in path)
                {
                    if (!m.AcId.IsNull && !l.ContainsKey(m.AcId))
                    {
                        l.Add(m.AcId, m);
                    }
                }
            }

            foreach (var n in l.Values)
            {
                if (!woList.ContainsKey(n.AcId))
                {
                    woList.Add(n.AcId,n);
                }
            }
        }

        /// <summary>
        /// Walks up the ComplexOwner chain and appends the nearest owner first. The walk stops at
        /// the first owner that is not an AcadComplex.
        /// </summary>
        private void GetComplexList(AcadNode wo, List<AcadComplex> woComplexes)
        {
            var complex = wo.ComplexOwner as AcadComplex;

            if (complex == null) return;

            woComplexes.Add(complex);

            GetComplexList(complex, woComplexes);
        }

        private void AppendObjectAttributes(SortedList<GlobalId, AcadNode> woList, AcadNet net)
        {
            var noteServ = ToolwareModule.AcadServices.NoteService;
            // Note ids are collected before any insertion, because woList is enumerated in this
            // first loop.
            var noteIds = new List<GlobalId>();

            foreach (var n in woList.Values)
            {
                var guids = noteServ.getObjectNotes(n.AcId);
                noteIds.AddRange(guids);
            }

            foreach (var id in noteIds)
            {
                if (!woList.ContainsKey(id))
                {
                    // Note ids that do not open as an AcadNode are skipped. Ids already in woList
                    // are not opened again.
                    var a = net.OpenObject(id) as AcadNode;

                    if (a != null)
                        woList.Add(id, a);
                }




            }
        }
    }
}
