/*
 * Contracts for one stored field value, read untyped or typed and written typed, plus a factory
 * that builds fields by type or from a value.
 */
using System;
using System.Collections;

namespace Galmeria.ModelsRepository.DataProvider.Fields
{
	public interface IDataField
	{
		object GetValue();
	}

	/// <summary>
	/// The out T lets a reader of a derived type be used as a reader of its base type; the writer's
	/// in T works the other way.
	/// </summary>
	public interface IReadableDataField<out T> : IDataField
	{
		T GetTypedValue();
	}

	public interface IWritableDataField<in T> : IDataField
	{
		void SetValue(T value);
	}

	public interface IDataField<T> : IReadableDataField<T>, IWritableDataField<T>
	{
	}

	public interface IFieldFactory
	{
		IDataField CreateField(Type fieldType);

		IDataField CreateField<T>(T value);

		/// <summary>
		/// Builds an untyped dictionary whose keys are of the given type.
		/// </summary>
		IDictionary CreateReferenceDictionary(Type keyType);
	}

	interface IReferenceDictionaryCreator
	{
		IDictionary CreateReferenceDictionary();
	}
}
