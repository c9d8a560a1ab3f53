using System.IO;
using System.Runtime.Serialization.Json;
using Guard;

namespace Galmeria.Utils
{
	/// <summary>
	///  Конвертирует данные в/из реляционного формата (JSON)
	/// </summary>
	public static class JsonConverter
	{
		/// <summary>
		///  Конвертирует объект в строку реляционного вида (JSON)
		/// </summary>
		/// <typeparam name="T">Тип объекта</typeparam>
		/// <param name="convertedObject">Конвертируемый объект</param>
		/// <returns>Строка реляционного представления объекта</returns>
		public static string ObjectToString<T>(T convertedObject) where T : class
		{
			ThrowIf.Argument.IsNull(convertedObject, nameof(convertedObject));
			using (var memoryStream = new MemoryStream())
			{
				var serializer = new DataContractJsonSerializer(typeof(T));
				serializer.WriteObject(memoryStream, convertedObject);
				// Rewind after writing, otherwise ReadToEnd starts at the end and returns an empty
				// string.
				memoryStream.Position = 0;
				using (var streamReader = new StreamReader(memoryStream))
				{
					return streamReader.ReadToEnd();
				}
			}
		}

		public static T StringToObject<T>(string rudeString) where T : class
		{
			ThrowIf.Argument.IsNullOrEmpty(rudeString, nameof(rudeString));
			using (var memoryStream = new MemoryStream())
			{
				using (var streamWriter = new StreamWriter(memoryStream))
				{
					var serializer = new DataContractJsonSerializer(typeof(T));
					streamWriter.Write(rudeString);
					// Flush moves the buffered characters into the memory stream before it is
					// rewound. Without it the serializer could find no data to read.
					streamWriter.Flush();
					memoryStream.Position = 0;
					return (T)serializer.ReadObject(memoryStream);
				}
			}
		}
	}
}
