/*
 * Collects labeled objects by their exact runtime type and marks them all in one pass through
 * MarkableService. Only types registered when the instance is made get a bucket. DoMark marks each
 * collected object and then removes all buckets.
 */
using System;
using System.Collections.Generic;
using static Galmeria.CAE.CaeModule;

namespace Galmeria.CAE.MarkService
{
    public class CaeMarkable
    {
        private readonly Dictionary<Type, List<ILabeledObject>> _markDict = new Dictionary<Type, List<ILabeledObject>>();

        public CaeMarkable()
        {
            foreach (var markInfo in MarkableService.MarkList)
            {
                if (!_markDict.ContainsKey(markInfo.MarkType))
                {
                    _markDict.Add(markInfo.MarkType, new List<ILabeledObject>());
                }
            }

            // Wrapper entries add a bucket only when they have no variant id.
            foreach (var markInfo in MarkableService.MarkWrpList)
            {
                if (String.IsNullOrEmpty(markInfo.VariantId))
                {
                    _markDict.Add(markInfo.MarkType, new List<ILabeledObject>());
                }
            }
        }
 
        /// <summary>
        /// An object is kept only when the service has info for its exact type and that type has a
        /// bucket; otherwise it is silently dropped.
        /// </summary>
        public void AddMarkableObject(ILabeledObject obj)
        {
            var type = obj.GetType();
            var info = MarkableService.GetInfo(type);
            if (info == null)
                return;

            List<ILabeledObject> objList;
            if (_markDict.TryGetValue(type, out objList))
            {
                objList.Add(obj);
            }
        }

        /// <summary>
        /// An object with a non-empty variant id is marked with its variant's info instead of the
        /// type's info; if that lookup returns null, the object is skipped.
        /// </summary>
        public void DoMark()
        {
            foreach (var kvp in _markDict)
            {
                var info = MarkableService.GetInfo(kvp.Key);
                if (info == null)
                    continue;

                foreach (var obj in kvp.Value)
                {
                    var newInfo = info;
                    var labeledObjectEx = obj as ILabeledObjectEx;
                    if (labeledObjectEx != null && !String.IsNullOrEmpty(labeledObjectEx.MarkVariantId))
                    {
                        newInfo = MarkableService.GetInfo(kvp.Key, labeledObjectEx.MarkVariantId);
                    }

                    if (newInfo != null)
                        MarkableService.MarkObject(obj, newInfo);
                }
            }

            // This removes the buckets themselves, so objects added after DoMark are dropped; each
            // marking pass needs a new instance.
            _markDict.Clear();
        }
    }
}
