using Galmeria.Localization;
using Galmeria.MeshCompression;
using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;

namespace Galmeria.ModelsRepository.BasicData;

/// <summary>
/// Статический графический элемент в виде поверхности, определяемой списком вершин
/// ориентированного многоугольника, построенного для описания этой поверхности. При экспорте в
/// соответствующий формат ориентированный многоугольник позволяет определить, какая сторона
/// является лицевой поверхностью с таким расчётом, чтобы лицевая поверхность была обращена вовне.
/// Поверхность графического элемента представлена в виде сжатого меша. Описание алгоритма и
/// формата файла, определяющего сжатый меш, представлено в "CompressingMeshModel.v5.0.1.docx"
/// </summary>
[PredefinedFamily("{7D595986-F3CA-4B13-B65E-1122C709AE0F}", "Graphics")]
[FacadeComparer(typeof(StaticGraphicCompressibleEqualityComparer))]
[FamilyWithLimitedAccess(FamilyAccessibility.FoundationComponent)]
public interface IStaticGraphicCompressible : IStaticGraphicBase
{
	/// <summary>
	/// Возвращает сжатый меш, определяющий поверхность графического элемента.
	/// </summary>
	/// <returns>Сжатый меш, определяющий поверхность графического элемента.</returns>
	[FamilyProperty("Mesh", "Mesh", "Graphics", PropertyEditMode.Static, null, LockState.ReadOnly, null)]
	CompressedMesh CompressedMesh { get; }
}
