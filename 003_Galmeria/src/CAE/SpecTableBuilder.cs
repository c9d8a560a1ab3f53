/*
 * Builds a specification report from drawing objects. DbSpecificationChildProvider tells the
 * document builder which children an object has and whether the object appears in the
 * specification. SpecTableBuilder checks the template file and keeps the roots whose type fits a
 * table of the SpecificationRootSchema schema. It then appends the collector's objects and the
 * extra list, and hands everything to DocBuilder together with the template.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.Studio.DocCore;
using System.IO;

namespace Galmeria.CAE
{
    public class DbSpecificationChildProvider : Studio.DocCore.IChildProvider
    {
        /// <summary>
        /// Returns null for objects without specification data. Otherwise the children come in this
        /// order: the object's own children, then its personal utility's, then its database
        /// utility's.
        /// </summary>
        public virtual System.Collections.IList GetChildren(object obj)
        {
            IDbSpecificationObject node = obj as IDbSpecificationObject;
            if (node == null) return null;

            List<IDbSpecificationObject> temp = new List<IDbSpecificationObject>();
            temp.AddRange(node.ChildReportObjects);

            if (obj is ICaePersonalUtilitySet)
            {
                ICaePersonalUtilitySet t = obj as ICaePersonalUtilitySet;
                if (t.PersonalUtility != null)
                {
                    temp.AddRange(t.PersonalUtility.ChildReportObjects);
                }
            }

            if (obj is ICaeStandartUtilitySet)
            {
                ICaeStandartUtilitySet t = obj as ICaeStandartUtilitySet;
                if (t.DbUtility != null)
                {
                    temp.AddRange(t.DbUtility.ChildReportObjects);
                }
            }

            return temp;
        }

        /// <summary>
        /// A node with a parent counts only if that parent is a specification root complex that
        /// allows sub-nodes. The object then also needs a DbId other than -1, the IsSpec flag, no
        /// DontUseMe opt-out and a SpecCount above zero. For example, an object with SpecCount 0 is
        /// left out.
        /// </summary>
        public virtual bool UseObjectInDocument(object obj)
        {
            AcadNode node = obj as AcadNode;
            if (node != null)
            {
                if (node.ParentObject != null)
                {
                    ISpecRootComlex sRoot = node.ParentObject as ISpecRootComlex;
                    if (sRoot != null)
                    {
                        if (sRoot.IsUseSubNodesInSpec == false)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            IDbSpecificationObject dsObj = obj as IDbSpecificationObject;
            if (dsObj == null)
                return false;
            if (dsObj.DbId == -1)
                return false;

            if (!dsObj.IsSpec)
                return false;
            IDontUseMeInSpecification dontUseMe = obj as IDontUseMeInSpecification;
            if (dontUseMe != null)
            {
                if (dontUseMe.DontUseMe)
                    return false;
            }

            if (dsObj.SpecCount <= 0)
            {
                return false;
            }

            return true;
        }
    }

    public class SpecTableBuilder
    {
        public DocReport Build(List<IDbSpecificationObject> rootObjs,List<IDbSpecificationObject> addList, 
            IExtraObjectCollector collector,
            string specPattern)
        {
            if (String.IsNullOrEmpty(specPattern))
                throw new ArgumentException("Не задан шаблон");
            if (!File.Exists(specPattern))
                throw new FileNotFoundException(String.Format("Не найден шаблон: '{0}'", specPattern));

            // The type caches are renewed on each build, so types are judged against the schema
            // loaded for this build.
            _trueTypes = new List<Type>();
            _falseTypes = new List<Type>();

            List<IDbSpecificationObject> list = new List<IDbSpecificationObject>();
            _docSchema = DocSchema.GetSchema("SpecificationRootSchema");
            // Roots that fit no schema table are dropped here. The collector still receives the
            // full root list, and the extra list is appended without this check.
            foreach (IDbSpecificationObject root in rootObjs)
            {
                Type rootType = root.GetType();
                if (IsRootObject(rootType))
                {
                    list.Add(root);
                }
            }

            if (collector != null)
            {
                list.AddRange(collector.CollectObjects(rootObjs));
            }
            list.AddRange(addList);
            DocBuilder builder = new DocBuilder();
            DocReport report = builder.BuildDocument(list, specPattern);
            return report;
        }
        private DocSchema _docSchema;

        /// <summary>
        /// Answers from the caches first. For example, a type that fitted a table once is accepted
        /// again without scanning the tables. When the schema is missing, false is returned and
        /// nothing is cached.
        /// </summary>
        private bool IsRootObject(Type type)
        {
            if (_trueTypes.Contains(type))
            {
                return true;
            }
            if (_falseTypes.Contains(type))
            {
                return false;
            }
            if (_docSchema != null)
            {
                foreach (DocSchemaTable table in _docSchema.SchemaTables)
                {
                    if (table.TableType.IsAssignableFrom(type))
                    {
                        _trueTypes.Add(type);
                        return true;
                    }
                }
                _falseTypes.Add(type);
            }
            return false;
        }

        private List<Type> _trueTypes = new List<Type>();
        private List<Type> _falseTypes = new List<Type>();

    }
}
