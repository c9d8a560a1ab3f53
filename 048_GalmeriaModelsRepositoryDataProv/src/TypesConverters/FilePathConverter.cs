/*
 * Maps FilePath to DtoFilePath and back. The path string is copied as is, and the FileExtensions
 * value goes through a DtoEnumConverter.
 */
using Galmeria.CommonValueObjects;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class FilePathConverter : DtoConverter<FilePath, DtoFilePath>
    {
        #region Public Methods
        public override DtoFilePath ToDto(FilePath objInstance)
        {
            // A null FilePath is rejected before any member is read.
            Guard.ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));


            return new DtoFilePath(objInstance.FullPath, _extensionsConverter.ToDto(objInstance.Extensions));
        }

        public override FilePath FromDto(DtoFilePath dtoObject)
        {
            Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));


            return new FilePath(dtoObject.Path, _extensionsConverter.FromDto(dtoObject.Extensions));
        }
        #endregion


        #region Private Fields
        /// <summary>
        /// Both directions share this one converter, so ToDto and FromDto use the same enum
        /// mapping.
        /// </summary>
        private readonly DtoEnumConverter<FileExtensions> _extensionsConverter = new DtoEnumConverter<FileExtensions>();
        #endregion
    }
}
