using System;
using System.Collections.Generic;
using Galmeria.RBim.RPlatform.Exceptions;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RBim.RPlatform.Application
{
    /// <summary>
    /// Информация об общем параметре.
    /// </summary>
    public sealed class SharedParameterInfo
    {
        public SharedParameterInfo(
            Guid guid,
            IEnumerable<RevitElementId> categories,
            RevitElementId parameterGroup,
            ParameterBindingType bindingType)
        {
            // Categories and group are required. The GUID and binding type are taken as given.
            Guard.ThrowIf.Argument.IsNull(categories, nameof(categories));
            Guard.ThrowIf.Argument.IsNull(parameterGroup, nameof(parameterGroup));

            Guid = guid;
            // The sequence is kept as passed, not copied. A lazy query runs again on every read.
            Categories = categories;
            ParameterGroup = parameterGroup;
            BindingType = bindingType;
        }

        /// <summary>
        /// GUID параметра.
        /// </summary>
        public Guid Guid { get; }

        /// <summary>
        /// Категории, к которым привязан параметр.
        /// </summary>
        public IEnumerable<RevitElementId> Categories { get; }

        /// <summary>
        /// Id групп, к которым привязан параметр.
        /// </summary>
        public RevitElementId ParameterGroup { get; }

        /// <summary>
        /// Тип привязки.
        /// </summary>
        public ParameterBindingType BindingType { get; }
    }
}
