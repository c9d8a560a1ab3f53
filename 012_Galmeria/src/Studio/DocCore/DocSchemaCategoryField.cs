using System;
using System.Collections.Generic;

namespace Galmeria.Studio.DocCore
{
    /// <summary>
    /// A field that stands for the same column in several sub-groups: per record class it holds
    /// the mask parts of that sub-group's column, and the value is that mask filled from the
    /// record.
    /// </summary>
    public class DocSchemaCategoryField : DocSchemaTableField
    {
        private readonly Dictionary<Type, List<MaskPart>> _parts;

        public DocSchemaCategoryField(Dictionary<Type, List<MaskPart>> parts)
        {
            _parts = parts;
        }

        public override object GetValue(object obj)
        {
            if (obj == null)
                return null;
            foreach (KeyValuePair<Type, List<MaskPart>> pair in _parts)
            {
                if (pair.Key.IsInstanceOfType(obj))
                {
                    object sortValue;
                    return DocRecordField.GetValue(obj, pair.Value, out sortValue);
                }
            }
            return null;
        }
    }
}
