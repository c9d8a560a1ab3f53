using Galmeria.DataEnum;
using Galmeria.Localization;

namespace Galmeria.ModelsRepository.BasicData;

/// <summary>
/// Тип интерполяции сегмента трассы.
/// </summary>
[LocalizeEnum(typeof(Resources.Strings), "TraceSegmentInterpolation")]
[DataEnum("{9B57CB83-6BB8-4043-980A-2A9E7C5E2536}", true)]
public enum TraceSegmentInterpolation
{
	/// <summary>
	/// Линейная интерполяция.
	/// </summary>
	[DataEnumConstantName((int)Linear)]
	[LocalizeEnumMember("LinearInterpolation")]
	Linear = 0,

	/// <summary>
	/// Интерполяция окружностью.
	/// </summary>
	[DataEnumConstantName((int)CircularArc)]
	[LocalizeEnumMember("CircularArcInterpolation")]
	CircularArc = 1
}
