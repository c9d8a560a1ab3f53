using Newtonsoft.Json;
using Galmeria.Common.CodeConventions.Attributes;
using Guard;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters;

/// <summary>
/// This represents the DTO object of build-in CLR type.
/// </summary>
[Serializable]
public sealed class DtoFilePath
{
	private string _path;

	/// <summary>
	/// Default-initializes a new instance of the <see cref="DtoFilePath"/> type.
	/// </summary>
	public DtoFilePath()
	{
		// Starts from an empty path so Path is never null, even when the instance is created by
		// deserialization.
		_path = string.Empty;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="DtoFilePath"/> from primitive path and number of extensions.
	/// </summary>
	/// <param name="path">File path.</param>
	/// <param name="extension">Number of extensions.</param>
	public DtoFilePath(string path, int @extension)
	{
		// Null is refused here and in the Path setter, so Path is non-null in every instance.
		Guard.ThrowIf.Argument.IsNull(path);
		_path = path;
		// The count is stored as given; no range check is made, so zero or negative values are
		// accepted.
		Extensions = @extension;
	}

	/// <summary>
	/// Gets or sets file path with file's name and extensions. 
	/// </summary>
	public string Path
	{
		get => _path;
		set
		{
			Guard.ThrowIf.Argument.IsNull(value);
			_path = value;
		}
	}

	/// <summary>
	/// Number of extensions in file name.
	/// </summary>
	public int Extensions { get; set; }
}
