namespace Galmeria.ModelsRepository.BasicData;

/// <summary>
/// Типы реализации технологического объекта с не фиксированной ориентацией.
/// </summary>
public enum NotFixedOrientationStrategy
{
	/// <summary>
	/// Не вращать объект.
	/// </summary>
	DoNotRotate,

	/// <summary>
	/// Вращать объект с фиксированным шагом.
	/// </summary>
	RotateWithFixedStep
}
