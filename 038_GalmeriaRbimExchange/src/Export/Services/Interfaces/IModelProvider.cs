/*
 * Contract producing an export Model from an IRevitDocument under IExtractModelSettings, with a
 * message-queue flush callback and a cancellation token.
 */
using Galmeria.RbimExchange.Export.Data;
using Galmeria.RBim.ProjectSettings.ExtractModelSetting.Interfaces;
using System;
using System.Threading;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RbimExchange.Export.Services.Interfaces
{
    public interface IModelProvider
    {
        Model GetModel(IRevitDocument document, IExtractModelSettings extractModelSettings, Action flushMessageQueue, CancellationToken token);
    }
}
