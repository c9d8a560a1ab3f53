/*
 * Supplies named stamp field values for a document. GetCustomFieldValues asks the assigned
 * Document to create stamp data for the current project's CaeProject, then copies that data into a
 * dictionary keyed by fixed field names. It returns an empty dictionary if any of these is
 * missing: Document, the current project, the CaeProject object or the stamp data. Variant only
 * stores the chosen stamp format, and nothing here reads it.
 */
using System;
using System.Collections.Generic;
using Galmeria.ModuleBase;
using Galmeria.Platform.ModuleBase;
using Galmeria.Reflection;
using Galmeria.Studio.Tree;
using Galmeria.Utils;


namespace Galmeria.CAE
{
    public class CaeDocDataProvider : CwComponent, ICustomFieldValuesSource
    {
        /// <summary>
        /// Формат штампа документа
        /// </summary>
        public enum StampVariant
        {
            /// <summary>
            /// старый вариант штампа
            /// </summary>
            OLD_STAMP = 0,
            /// <summary>
            /// новый формат штампа для А3
            /// </summary>
            NEW_STAMP = 1,
        }

        [NotCheckedFieldOrPropCwComponent]
        private StampVariant _variant = StampVariant.OLD_STAMP;

        [NotCheckedFieldOrPropCwComponent]
        public IStampDocument Document { get; set; }


        /// <summary>
        /// Each key is a fixed name such as "DEVELOPER" or "PS", and its value is copied straight
        /// from a stamp data property. Values may be null. Dictionary.Add throws on a repeated key,
        /// so every key added here must stay unique.
        /// </summary>
        public IDictionary<string, string> GetCustomFieldValues()
        {
            var dic = new Dictionary<string, string>();

            if (Document == null) return dic;
            if (CaeApplication.CurProject == null) return dic;

            // The direct cast throws if CurProject does not implement IObjectProvider<object>. If
            // the wrapped object is not a CaeProject, `as` gives null, and the next line handles
            // that.
            var project = ((IObjectProvider<object>)CaeApplication.CurProject).Object as CaeProject;

            if (project == null) return dic;

            var data = Document.CreateStampData(project);

            if (data == null) return dic;

            dic.Add("DEVELOPER", data.StampExDeveloper);
            dic.Add("CHECK", data.StampExCheck);
            dic.Add("CONFIRM", data.StampExConfirm);
            dic.Add("NCONTROL", data.StampExNControl);

            dic.Add("PROJECT_NAME", data.StampProjectName);

            dic.Add("PS", data.StampProjectStage);

            dic.Add("EXECUTOR_NAME", data.StampOrganizationName);

            dic.Add("DOCUMENT_TITLE", data.DocumentLabel);
            dic.Add("DOCUMENT_NUMBER", data.DocumentCode);

            dic.Add("CUSTOMER_NAME", data.StampCustomerName);
            dic.Add("CUSTOMER_ADDRESS", data.StampCustomerAddress);

            dic.Add("DOCUMENT_PAGE", data.PageNumber);

            dic.Add("BASIC_MARK", data.StampBasicMark);

            dic.Add("GROUP_MNG", data.StampExManager);
            dic.Add("DEP_MNG", data.StampExDepManager);
            dic.Add("GIP", data.StampGIP);

            return dic;
        }

        /// <summary>
        /// This is a plain pass-through with no validation, and it defaults to OLD_STAMP.
        /// </summary>
        public StampVariant Variant
        {
            get { return _variant; }
            set { _variant = value; }

        }
    }
}
