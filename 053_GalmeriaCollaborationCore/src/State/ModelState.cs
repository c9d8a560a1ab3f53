using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Guard;

namespace Galmeria.Collaboration.Core.State
{
	/// <summary>
	/// Tracks one model's objects by id and its root object. Each mutating call returns a revert
	/// that undoes exactly that change.
	/// </summary>
	internal sealed class ModelState : IModelStateInternal
	{
		private readonly IConcurrentRepositoryDataSchema _dataSchema;
		private readonly IFieldFactory _fieldFactory;
		/// <summary>
		/// Object ids are unique within a model. Creating an id that already exists makes
		/// Dictionary.Add throw, and nothing is changed.
		/// </summary>
		private readonly Dictionary<ModelObjectId, ObjectState> _modelObjects = new();
		private readonly ModelId _modelId;
		private ModelObjectId _rootObjectId;

		public ModelState(ModelId modelId, IConcurrentRepositoryDataSchema dataSchema, IFieldFactory fieldFactory)
		{
			ThrowIf.Argument.IsNull(fieldFactory, nameof(fieldFactory));
			ThrowIf.Argument.IsNull(dataSchema, nameof(dataSchema));
			_modelId = modelId;
			_dataSchema = dataSchema;
			_fieldFactory = fieldFactory;
			_rootObjectId = new ModelObjectId(Guid.Empty);
		}

		/// <summary>
		/// Возвращает идентификатор корневого объекта модели или <see cref="ModelObjectId.Null" />, 
		/// если модель не содержит корневого объекта
		/// </summary>
		public ModelObjectId GetRootObject() => _rootObjectId;

		/// <summary>
		/// Возвращает список объектов модели
		/// </summary>
		public IEnumerable<IObjectState> GetObjects() => _modelObjects.Values;

		/// <summary>
		/// Возвращает указанный объект модели
		/// </summary>
		/// <param name="objectId">Идентификатор объекта</param>
		public IObjectState GetObject(ModelObjectId objectId) => _modelObjects[objectId];

		/// <summary>
		/// Пытается получить объект состояния объекта модели
		/// </summary>
		/// <param name="objectId">Идентификатор объекта</param>
		/// <param name="objectState">Объект состояния</param>
		/// <returns>
		/// <see langword="true"/>, если объект состояния успешно получен, иначе <see langword="false"/>
		/// </returns>
		public bool TryGetObject(ModelObjectId objectId, [MaybeNullWhen(false)] out IObjectState objectState)
		{
			bool found = _modelObjects.TryGetValue(objectId, out ObjectState? state);
			objectState = state;
			return found;
		}

		/// <summary>
		/// Задает корневой объект модели
		/// </summary>
		/// <param name="objectId">Идентификатор объекта</param>
		/// <returns>Данные для отмены изменения</returns>
		/// <exception cref="InvalidOperationException">
		/// Вызывается, если для модели уже задан корневой объект
		/// </exception>
		public StateChangeRevert SetRootObjectId(ModelObjectId objectId)
		{
			// The root can be set only once. Any later attempt throws, unless a revert has first
			// restored the previous value.
			if (!_rootObjectId.IsNull)
				throw new InvalidOperationException($"Root object of model can't be reset, modelId:'{_modelId}', " +
					$"current root:'{_rootObjectId}', new root:'{objectId}'");
			ModelObjectId oldValue = _rootObjectId;
			_rootObjectId = objectId;
			// The lambda captures the previous root. Running the revert restores it, which lets
			// the root be set again.
			return new(() => _rootObjectId = oldValue);
		}

		/// <summary>
		/// Создает объект <paramref name="objectId" /> в модели
		/// </summary>
		/// <param name="objectId">Идентификатор объекта</param>
		/// <param name="dataType">Идентификатор типа данных объекта</param>
		/// <returns>Данные для отмены операции</returns>
		public StateChangeRevert CreateObject(ModelObjectId objectId, DataTypeId dataType)
		{
			ThrowIf.Argument.IsNull(dataType, nameof(dataType));
			ObjectState objectState = new(
				new(_modelId, objectId),
				_dataSchema.GetData(dataType),
				_fieldFactory);
			// The object is added only after it has been fully built. If building fails, the
			// dictionary stays unchanged.
			_modelObjects.Add(objectId, objectState);
			// The revert removes the whole object, including any field values set on it
			// afterwards.
			return new(() => _modelObjects.Remove(objectId));
		}

		/// <summary>
		/// Возвращает указанный объект модели
		/// </summary>
		/// <param name="objectId">Идентификатор объекта</param>
		public IObjectStateInternal GetModifiableObject(ModelObjectId objectId) =>
			_modelObjects[objectId];
	}
}
