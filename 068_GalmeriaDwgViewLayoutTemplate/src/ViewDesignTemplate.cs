/*
 * Root of the template tree: an id and a name plus ordered graphical layout matchers, which hold
 * instance filters, then family filters, then property filters. Equals compares the id, the name
 * ordinally and the matcher list with SequenceEqual, and GetHashCode combines the same three
 * values.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.List;
using System;
using ThrowIf = Guard.ThrowIf;

namespace Galmeria.DwgViewLayoutTemplate
{
    public sealed class ViewDesignTemplate : IEquatable<ViewDesignTemplate>
    {
        public ViewDesignTemplate(ProductId templateId, string templateName, ConstantList<DwgViewTemplateGraphicalLayoutMatcher> orderedMatchers)
        {
            // A default, uninitialised matcher list or a null name throws. TemplateId is stored
            // without a check.
            ThrowIf.Argument.IsStructNotInitialized(orderedMatchers.IsValid, nameof(orderedMatchers));
            ThrowIf.Argument.IsNull(templateName, nameof(templateName));

            TemplateId = templateId;
            TemplateName = templateName;
            OrderedMatchers = orderedMatchers;
        }
        public ProductId TemplateId { get; }
        public string TemplateName { get; }
        public ConstantList<DwgViewTemplateGraphicalLayoutMatcher> OrderedMatchers { get; }

        public bool Equals(ViewDesignTemplate? other)
        {
            if (Object.ReferenceEquals(other, null))
                return false;

            if (Object.ReferenceEquals(this, other))
                return true;

            return TemplateId.Equals(other.TemplateId) &&
                TemplateName.Equals(other.TemplateName, StringComparison.Ordinal) &&
                OrderedMatchers.SequenceEqual(other.OrderedMatchers);
        }

        /// <summary>
        /// The same-instance check comes first. A null or non-ViewDesignTemplate object fails the
        /// type pattern and yields false.
        /// </summary>
        public override bool Equals(object? obj) =>
            Object.ReferenceEquals(this, obj) || (obj is ViewDesignTemplate other) && Equals(other);

        public override int GetHashCode() =>
            HashCode.Combine(TemplateId, TemplateName, ConstantListUtils.GetHashCode(OrderedMatchers));
    }
}
