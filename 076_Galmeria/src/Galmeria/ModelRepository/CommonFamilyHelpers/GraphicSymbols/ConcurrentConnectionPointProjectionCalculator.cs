/*
 * Computes the length that a pipe connection cross-section, elliptical or rectangular, projects
 * onto a direction given by an angle. The public method checks the parameters, folds the angle,
 * and then picks one of two private geometry helpers by profile. The ellipse helper also asks
 * GetEllipseDiameterLengthAtAngle for a diameter. No state is kept between calls.
 */
using System;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.DataProvider;
using Guard;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelRepository.CommonFamilyHelpers.GraphicSymbols;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentConnectionPointProjectionCalculator : IConcurrentConnectionPointProjectionCalculator {
    public Length GetProjectionLengthAtAngle(in ConnectionPointParameters parameters, Angle angle) {
        // A default, uninitialized parameters struct is rejected before any geometry runs.
        Guard.ThrowIf.Argument.IsStructNotInitialized(parameters.IsInitialized, nameof(parameters));

        angle = angle.ToPrincipalAngle(AngleConversionStrategy.SymmetricToZero);
        if (angle.GreaterThan(Angle.Pi, Angle.Zero)) {
            angle -= Angle.Pi;
        }

        // An angle above half pi is mirrored to pi minus the angle, so 2π/3 is measured as π/3.
        if (angle.GreaterThan(Angle.HalfPi, Angle.Zero)) {
            angle = Angle.Pi - angle;
        }

        // Any profile other than Ellipse or Rect throws, so a new profile kind needs its own
        // branch here.
        return parameters.Profile switch {
            PipeProfileType.Ellipse => GetEllipseProjectionLengthAtAngle(angle, parameters.Width, parameters.Height),
            PipeProfileType.Rect => GetRectProjectionLengthAtAngle(angle, parameters.Width, parameters.Height),
            _ => throw new ArgumentOutOfRangeException(nameof(parameters.Profile), parameters.Profile, null)
        };
    }

    /// <summary>
    /// Projects the rectangle's diagonal: its angle is atan(width / height), and the result is the
    /// diagonal length times cos(angle minus that angle). For a 1 x 1 square at angle 0 this gives
    /// √2 · cos(π/4) = 1.
    /// </summary>
    private Length GetRectProjectionLengthAtAngle(Angle angle, Length width, Length height) {
        // определяем угол диагонали прямоугольника
        Angle diagonalAngle = Angle.Atan2(width / height, 1);

        // определяем угол между диагональю и базовым сектором
        Angle angleToDiagonal = angle - diagonalAngle;

        // длина проекции диагонали на базовый сектор
        return Length.CreateOrThrow(SquareMeter.Sqrt((width * width + height * height).SquareMeter) * Angle.Cos(angleToDiagonal));
    }

    private Length GetEllipseProjectionLengthAtAngle(Angle angle, Length width, Length height) {
        // Определяем углы соответствующие половинкам круга
        var widthToHeightRatio = width / height;
        // The angle is mapped through atan(ratio² · tan(angle)). For a circle the ratio is 1, so
        // circleAngle equals angle, the cosine below is 1 and the result is the full diameter.
        var circleAngle = Angle.Atan2((widthToHeightRatio * widthToHeightRatio) * Angle.Tan(angle), 1);

        // Определяем длину диаметра круга соответствующего эллипсу под углом circleAngle
        Length diameter = GetEllipseDiameterLengthAtAngle(circleAngle, width, height);

        // Определяем угол между диаметром и базовым сектором
        Angle angleToDiameter = circleAngle - angle;

        // Длина проекции диаметра на базовый сектор
        return Length.CreateOrThrow(diameter * Angle.Cos(angleToDiameter));
    }

    /// <summary>
    /// Returns 2·(w/2)·(h/2) / √((w/2·cos)² + (h/2·sin)²); with width = height = 2 this is 2 for
    /// every angle.
    /// </summary>
    private Length GetEllipseDiameterLengthAtAngle(Angle angle, Length width, Length height) {
        Meter halfHeight = height / 2;
        Meter halfWidth = width / 2;

        Meter cos = halfWidth * Angle.Cos(angle);
        Meter sin = halfHeight * Angle.Sin(angle);

        return Length.CreateOrThrow(2 * halfHeight * halfWidth / SquareMeter.Sqrt(cos * cos + sin * sin));
    }

    /// <summary>
    /// The explicit interface member forwards straight to the public method.
    /// </summary>
    Length IConcurrentConnectionPointProjectionCalculator.GetProjectionLengthAtAngle(in ConnectionPointParameters pointParameters, Angle angle) {
        return GetProjectionLengthAtAngle(in pointParameters, angle);
    }
}
