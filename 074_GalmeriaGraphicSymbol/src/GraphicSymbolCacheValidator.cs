/*
 * Decides whether a symbol's cached metadata and preview files can be reused: both must exist and
 * must have been written no earlier than the DWG file itself.
 */
using Galmeria.Core.Container.LifetimeScopes;
using System;
using System.IO;
using Galmeria.Core.Container.Attributes;

namespace Galmeria.GraphicSymbol
{
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class GraphicSymbolCacheValidator : IGraphicSymbolCacheValidator
    {
        public bool IsUpToDate(string graphicSymbolPath,
                               string metaDataFile,
                               string previewFile)
        {
            Guard.ThrowIf.Argument.IsNull(graphicSymbolPath, nameof(graphicSymbolPath));
            Guard.ThrowIf.Argument.IsNull(metaDataFile, nameof(metaDataFile));
            Guard.ThrowIf.Argument.IsNull(previewFile, nameof(previewFile));

            // A missing symbol file throws instead of returning false, so callers such as the
            // global file cache propagate the exception.
            if (!File.Exists(graphicSymbolPath))
            {
                throw new ArgumentException("Graphic symbol file not exists");
            }

            var graphicSymbolFileInfo = new FileInfo(graphicSymbolPath);

            return IsFileUpToDate(metaDataFile, graphicSymbolFileInfo)
                && IsFileUpToDate(previewFile, graphicSymbolFileInfo);
        }

        private bool IsFileUpToDate(string filePath,
                                    FileInfo graphicSymbolFileInfo)
        {
            // Equal timestamps count as current. For example, a symbol saved at 10:00 with
            // metadata at 10:05 and a preview at 09:59 gives false, because the preview is older.
            return File.Exists(filePath) && new FileInfo(filePath).LastWriteTime >= graphicSymbolFileInfo.LastWriteTime;
        }
    }
}
