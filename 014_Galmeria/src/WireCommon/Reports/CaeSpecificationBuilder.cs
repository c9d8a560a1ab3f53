/*
 * Builds specification documents and, as an IExtraObjectCollector, gathers extra items for them.
 * BuildDocument hands the object lists to a SpecTableBuilder along with this builder, so extra
 * items come from CollectObjects. CollectObjects first flattens the roots and every level of
 * ChildReportObjects, then lets each registered collector pick extra items from that flat list.
 * BuildingModel holds the report model made by InitBuildingModel.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Utils;

namespace Galmeria.WireCommon.Reports
{
    public class CaeSpecificationBuilder : IExtraObjectCollector
    {

        private SpecBuildingModel _buildingModel = new SpecBuildingModel();

        /// <summary>
        /// Filled by AddCollector; with no collectors, CollectObjects returns an empty list.
        /// </summary>
        private List<IExtraObjectCollector> _extraObjectCollectors = new List<IExtraObjectCollector>();

        public SpecBuildingModel BuildingModel
        {
            get
            {
                return _buildingModel;
            }
        }

        /// <summary>
        /// Replaces the model with a new one built from the given net, so any earlier model is
        /// discarded.
        /// </summary>
        public void InitBuildingModel(AcadNet net)
        {
            _buildingModel = new SpecBuildingModel();
            _buildingModel.InitializeReport(net);
        }

        public Studio.DocCore.DocReport BuildDocument(List<IDbSpecificationObject> objList, List<IDbSpecificationObject> addList,
                                               string specPattern)
        {
            var tableBuilder = new SpecTableBuilder();
            return tableBuilder.Build(objList, addList, this, specPattern);
        }

        /// <summary>
        /// Returns only what the registered collectors give back, in order of registration; the
        /// roots are passed to them but are not copied into the result.
        /// </summary>
        List<IDbSpecificationObject> IExtraObjectCollector.CollectObjects(List<IDbSpecificationObject> rootObjs)
        {
            List<IDbSpecificationObject> recursiveObjs = GetRecursiveObjects(rootObjs);
            var outputObjects = new List<IDbSpecificationObject>();

            foreach (IExtraObjectCollector coll in _extraObjectCollectors)
            {
                outputObjects.AddRange(coll.CollectObjects(recursiveObjs));
            }

            return outputObjects;
        }

        /// <summary>
        /// Example: root A with children B and C, where B has child D, gives [A, B, C, D].
        /// Duplicates are kept, and a loop among child objects would make this recurse forever, so
        /// child lists must form a tree.
        /// </summary>
        private List<IDbSpecificationObject> GetRecursiveObjects(List<IDbSpecificationObject> rootObjs)
        {
            var retObjs = new List<IDbSpecificationObject>();
            retObjs.AddRange(rootObjs);

            var childObjs = new List<IDbSpecificationObject>();
            foreach (IDbSpecificationObject rootObj in rootObjs)
            {
                List<IDbSpecificationObject> childs = rootObj.ChildReportObjects;
                if (childs != null)
                    childObjs.AddRange(childs);
            }

            // Stops once a level has no children left.
            if (childObjs.Count > 0)
                retObjs.AddRange(GetRecursiveObjects(childObjs));

            return retObjs;
        }

        /// <summary>
        /// Does not check for duplicates, so a collector added twice runs twice and its items
        /// appear twice.
        /// </summary>
        public void AddCollector(IExtraObjectCollector collector)
        {
            _extraObjectCollectors.Add(collector);
        }

        public List<IExtraObjectCollector> ExtraObjectCollectors
        {
            get { return _extraObjectCollectors; }
        }

    }

}
