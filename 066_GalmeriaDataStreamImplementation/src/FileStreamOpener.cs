/*
 * Opens a file stream at a path, read-only or read-write as asked, creating its directory and the
 * file when they are missing. Failures are turned into CannotOpenFileException with a message that
 * names the path.
 */
using System.IO;
using Galmeria.DataStream;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.DataStream.Implementation.Resources;

namespace Galmeria.DataStream.Implementation
{
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class FileStreamOpener : IStreamOpener
    {
        #region IFileStreamOpener members

        public Stream OpenStream(string url, bool isReadOnly)
        {
            ThrowIf.Argument.IsNull(url, nameof(url));

            // A bare file name gives an empty directory, which CreateDirectory rejects with
            // ArgumentException; that case is reported below as UnableToAccessFile.
            string? directory = Path.GetDirectoryName(url);

            ThrowIf.Variable.IsNull(directory, nameof(directory));

            FileAccess fileAccess =
                isReadOnly
                    ? FileAccess.Read
                    : FileAccess.ReadWrite;

            try
            {
                Directory.CreateDirectory(directory);

                // OpenOrCreate opens an existing file without truncating it, so writes overwrite
                // from the start, and old bytes beyond them remain until the length is trimmed.
                return new FileStream(url, FileMode.OpenOrCreate, fileAccess);
            }
            catch (PathTooLongException e)
            {
                throw new CannotOpenFileException(Strings.PathToFileIsTooLong(url), e);
            }
            catch (FileNotFoundException e)
            {
                throw new CannotOpenFileException(Strings.FileNotFound(url), e);
            }
            catch (UnauthorizedAccessException e)
            {
                throw new CannotOpenFileException(Strings.HasNoPermissionToAccessFile(url), e);
            }
            catch (Exception e)
            {
                throw new CannotOpenFileException(
                    Strings.UnableToAccessFile(url),
                    e);
            }
        }

        #endregion
    }
}
