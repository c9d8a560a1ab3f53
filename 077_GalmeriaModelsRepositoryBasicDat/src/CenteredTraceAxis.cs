/*
 * Pairs a list of connection point parameters with the list of their positions, taken in the same
 * order at construction, so Axis[i] is the position of ConnectionPointParameters[i].
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.ModelsRepository.DataProvider;
using Guard;
using Galmeria.Common.ValueObjects.Common;


namespace Galmeria.ModelsRepository.BasicData;

public sealed class CenteredTraceAxis
{
    public CenteredTraceAxis(IReadOnlyList<ConnectionPointParameters> connectionPointParameters)
    {
        ThrowIf.Argument.IsNull(connectionPointParameters, nameof(connectionPointParameters));

        Axis = connectionPointParameters.Select(parameters => parameters.Position).ToList();

        ConnectionPointParameters = connectionPointParameters;
    }

    /// <summary>
    /// A shared instance with no points, where both lists are empty.
    /// </summary>
    public static readonly CenteredTraceAxis Empty = new(Array.Empty<ConnectionPointParameters>());


    public IReadOnlyList<Position3D> Axis { get; }

    public IReadOnlyList<ConnectionPointParameters> ConnectionPointParameters { get; }
}
