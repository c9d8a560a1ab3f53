/*
 * Opens a Stream for a URL string, with a flag requesting read-only access.
 */
using System.IO;

namespace Galmeria.DataStream.Implementation;

public interface IStreamOpener
{
	Stream OpenStream(string url, bool isReadOnly);
}
