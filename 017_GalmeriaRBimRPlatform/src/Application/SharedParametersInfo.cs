/*
 * Holds the shared parameter file name and a table of parameter descriptions keyed by parameter
 * Guid. The public AddParameter parses a Guid string and registers a new SharedParameterInfo.
 * GetInformation looks one up and throws ArgumentException for an unknown Guid.
 */
using System;
using System.Collections.Generic;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RBim.RPlatform.Application
{
    /// <summary>
    /// Информация о файле с общими параметрами.
    /// </summary>
    public sealed class SharedParametersInfo
    {
        public SharedParametersInfo(string fileName)
        {
            // The file name is stored without any check.
            FileName = fileName;
        }

        /// <summary>
        /// Имя файла с общими параметрами.
        /// </summary>
        public string FileName { get; }

        /// <summary>
        /// The table is keyed by Guid, so a second parameter with the same Guid replaces the first.
        /// </summary>
        private readonly Dictionary<Guid, SharedParameterInfo> _parametersInfos = new Dictionary<Guid, SharedParameterInfo>();

        /// <summary>
        /// Getting list of SharedParameterInfo.
        /// </summary>
        public IEnumerable<SharedParameterInfo> Parameters
        {
            // Returns the dictionary's live value view, in no guaranteed order; adding a parameter
            // while it is being enumerated throws InvalidOperationException.
            get { return _parametersInfos.Values; }
        }

        /// <summary>
        /// Get information concerning parameter by id.
        /// </summary>
        /// <param name="parameterId">Id of parameter.</param>
        /// <returns>Parameter data.</returns>
        public SharedParameterInfo GetInformation(Guid parameterId)
        {
            if (_parametersInfos.TryGetValue(parameterId, out SharedParameterInfo info))
            {
                return info;
            }

            throw new ArgumentException($"There is no parameter with id {parameterId}");
        }

        private void AddParameter(SharedParameterInfo sharedParameter)
        {
            _parametersInfos[sharedParameter.Guid] = sharedParameter;
        }

        public void AddParameter(
            string guid,
            IEnumerable<RevitElementId> categories,
            RevitElementId parameterGroup,
            ParameterBindingType bindingType)
        {
            Guard.ThrowIf.Argument.IsNull(categories, nameof(categories));
            Guard.ThrowIf.Argument.IsNull(parameterGroup, nameof(parameterGroup));

            // Guid.Parse throws for a null or malformed string, before anything is stored.
            AddParameter(new SharedParameterInfo(
                Guid.Parse(guid), 
                categories, 
                parameterGroup,
                bindingType));
        }
    }
}
