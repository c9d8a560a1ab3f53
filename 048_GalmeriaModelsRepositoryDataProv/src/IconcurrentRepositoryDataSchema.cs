using System;
using System.Collections.Generic;
using Galmeria.Collections.WriteProtected.Constant.Set;

namespace Galmeria.ModelsRepository.DataProvider
{
	/// <summary>
	/// Descriptors can be looked up by data type id or by interface type; both overloads return the
	/// same descriptor kind.
	/// </summary>
	public interface IConcurrentRepositoryDataSchema
	{
		/// <summary>
		/// Возвращает вычислитель для типа объекта данных
		/// </summary>
		/// <param name="typeId">Идентификатор типа данных</param>
		/// <returns>Вычислитель типа данных</returns>
		IDataDescriptor GetData(DataTypeId typeId);

		/// <summary>
		/// Возвращает вычислитель для типа интерфейса объекта данных
		/// </summary>
		/// <param name="ifaceType">Идентификатор типа данных</param>
		/// <returns>Вычислитель типа данных</returns>
		IDataDescriptor GetData(Type ifaceType);

		/// <summary>
		/// Returns data type ids, not descriptors; resolve each id through GetData(DataTypeId).
		/// </summary>
		ConstantSet<DataTypeId> GetDataIdsOfType(Type keyType);

		/// <summary>
		/// Коллекция вычислителей типов объектов данных, содержащихся в схеме
		/// </summary>
		IEnumerable<IDataDescriptor> DataDescriptors { get; }
	}
}
