/*
 * Ties PsLinkData to a fixed schema id, and Load rejects a null document before handing it to the
 * base storage service.
 */
using System;
using Galmeria.RBim.RPlatform;
using Galmeria.RBim.RPlatform.Application;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.IdConformity
{
    public sealed class PsLinkService:ProjectInformationExtensibleStorageService<PsLinkData>
    {
        /// <summary>
        /// The GUID is parsed again on each access, but its value never changes.
        /// </summary>
        protected override Guid SchemaId => Guid.Parse("A4233E37-B9E2-492D-ADB0-51224351E1A2");
        
        public override PsLinkData Load(IRevitDocument document)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));

            return base.Load(document);
        }
        
    }
}
