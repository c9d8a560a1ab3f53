/*
 * Writes a repository object id into a caller's span as two 36-character GUIDs joined by ':', plus
 * ':' and the decimal generated number when present. TryFormat checks the span against
 * CalculateStringLength before it writes anything and reports only success, so callers size the
 * buffer with CalculateStringLength and get the written length from it too.
 */
namespace Galmeria.ModelsRepository.DataProvider;

/// <summary>
/// Writes a repository object id as "model:object" or "model:object:generated" without allocating.
/// </summary>
public static class RepositoryObjectIdFormatter
{
    private const int GuidLength = 36;
    private const char Separator = ':';

    public static int CalculateStringLength(RepositoryObjectId id)
    {
        Guard.ThrowIf.Argument.IsNull(id);

        // Two hyphenated GUIDs and one separator: 36 + 1 + 36 = 73.
        var length = GuidLength + 1 + GuidLength;
        if (id.GeneratedId is { } generatedId)
        {
            // For example, a generated id of 1234 adds 1 + 4, for a total of 78.
            length += 1 + CountDigits(generatedId);
        }

        return length;
    }

    public static bool TryFormat(RepositoryObjectId id, Span<char> destination)
    {
        Guard.ThrowIf.Argument.IsNull(id);

        if (destination.Length < CalculateStringLength(id)
            || !id.ModelId.ToGuid().TryFormat(destination, out var written))
        {
            return false;
        }

        // This write fits because the length check above covered the whole id.
        destination[written++] = Separator;
        if (!id.Id.ToGuid().TryFormat(destination[written..], out var objectWritten))
        {
            return false;
        }

        written += objectWritten;
        if (id.GeneratedId is { } generatedId)
        {
            destination[written++] = Separator;
            return generatedId.TryFormat(destination[written..], out _);
        }

        return true;
    }

    private static int CountDigits(uint value)
    {
        var digits = 1;
        while (value >= 10)
        {
            value /= 10;
            digits++;
        }

        return digits;
    }
}
