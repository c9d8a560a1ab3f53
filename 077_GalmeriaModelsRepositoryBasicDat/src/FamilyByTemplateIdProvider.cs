/*
 * Builds and inspects family ids that carry a template context. To create one, a marker context
 * (leader or view template), the product instance and the view are appended on top of the base
 * family's context, in that order. Other methods read the markers back: checking the tail context,
 * scanning the whole path, or taking the top object as the view id. View families may wrap a
 * leader family, but leader families must start from an empty context.
 */
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ModelsRepository.BasicData
{
    public static class FamilyByTemplateIdProvider
    {
        /// <summary>
        /// Each marker context is a path holding a single template id, built once and reused for
        /// every id that is created.
        /// </summary>
        private static readonly InstanceContextId ObjectByLeaderTemplateContextId = new(
            new ContextPath(new[] { FamiliesByTemplateIdsProvider.FamilyByLeaderTemplateId }));

        private static readonly InstanceContextId ObjectByViewTemplateContextId = new(
            new ContextPath(new[] { FamiliesByTemplateIdsProvider.FamilyByViewTemplateId }));

        private static FamilyId CombineId(FamilyId familyId, InstanceContextId specialContextId, ProductInstanceId productInstanceId, ViewId viewId)
        {
            // The view is appended last, so it ends on top; GetCurrentViewId relies on this when
            // it reads TopObjectId.
            return familyId.AppendToTop(specialContextId).AppendToTop(productInstanceId.ToContextId()).AppendToTop(viewId.ToContextId());
        }

        public static FamilyId CreateFamilyIdByViewTemplate(FamilyId familyId, ProductInstanceId productInstanceId, ViewId viewId)
        {
            // A view template family may be built on a plain family or on one already created from
            // a leader template.
            Guard.ThrowIf.Invariant.Failed(familyId.IsContextEmpty || IsFamilyByLeaderTemplate(familyId), "View family context must be either empty or leader template");
            return CombineId(familyId, ObjectByViewTemplateContextId, productInstanceId, viewId);
        }

        public static FamilyId CreateFamilyIdByLeaderTemplate(FamilyId familyId, ProductInstanceId productInstanceId, ViewId viewId)
        {
            Guard.ThrowIf.Invariant.Failed(familyId.IsContextEmpty, "Leader family context must be empty");
            return CombineId(familyId, ObjectByLeaderTemplateContextId, productInstanceId, viewId);
        }

        public static ViewId GetCurrentViewId(FamilyId familyId)
        {
            Guard.ThrowIf.Invariant.Failed(IsFamilyByTemplate(familyId), "Family is not by template");
            // Reads the top object as the view id, which matches what CombineId placed on top.
            return new ViewId(familyId.TopObjectId);
        }

        public static FamilyByTemplateKind GetTemplateKind(FamilyId familyId)
        {
            var contextId = familyId.ContextId;
            var result = FamilyByTemplateKind.WithoutTemplate;
            // Scans with Backward and stops at the first view marker, so a leader marker is
            // flagged only if it comes before any view marker in that order; with neither,
            // WithoutTemplate is returned.
            foreach (var id in contextId.RootPathId.Backward())
            {
                if (id == FamiliesByTemplateIdsProvider.FamilyByViewTemplateId)
                {
                    result |= FamilyByTemplateKind.ByViewTemplate;
                    break;
                }
                if (id == FamiliesByTemplateIdsProvider.FamilyByLeaderTemplateId)
                {
                    result |= FamilyByTemplateKind.ByLeaderTemplate;
                }
            }
            return result;
        }

        public static bool IsFamilyByTemplate(FamilyId familyId)
        {
            var contextId = familyId.ContextId;
            // An empty context cannot hold a marker, so the tail is not read.
            if (contextId.IsEmpty())
            {
                return false;
            }
            var tailId = contextId.GetTailContextId();
            // Only the tail context id is compared with the two markers; markers deeper in the
            // path are not considered here.
            return tailId == FamiliesByTemplateIdsProvider.FamilyByLeaderTemplateId || tailId == FamiliesByTemplateIdsProvider.FamilyByViewTemplateId;
        }

        public static bool IsFamilyByViewTemplate(FamilyId familyId)
        {
            // Unlike IsFamilyByTemplate, this searches the whole path, so a view marker anywhere
            // counts.
            foreach (var id in familyId.ContextId.RootPathId.Backward())
            {
                if (id == FamiliesByTemplateIdsProvider.FamilyByViewTemplateId)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsFamilyByLeaderTemplate(FamilyId familyId)
        {
            var contextId = familyId.ContextId;
            if (contextId.IsEmpty())
            {
                return false;
            }
            var tailId = contextId.GetTailContextId();
            return tailId == FamiliesByTemplateIdsProvider.FamilyByLeaderTemplateId;
        }
    }
}
