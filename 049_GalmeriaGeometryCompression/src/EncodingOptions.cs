namespace Galmeria.Geometry.Compression;

/// <summary>
/// Immutable options for the native encoder; every setter is init-only and validated, so an
/// instance never holds an out-of-range value.
/// </summary>
public sealed class EncodingOptions
{
    public EncodingOptions()
    {
    }

    internal const int MinSpeed = 0;
    internal const int MaxSpeed = 10;
    internal const int NoQuantization = 0;
    internal const int MinQuantization = 1;
    internal const int MaxQuantization = 30;

    /// <summary>
    /// Defaults apply when an initializer omits a property: speeds 5, Sequential encoding, and
    /// 14/8/10 quantization bits for positions, normals and texture coordinates.
    /// </summary>
    private readonly int _decodeSpeed = 5;
    private readonly int _encodeSpeed = 5;
    private readonly EncodingMethod _currentEncodingMethodValue = default;
    private readonly int _normalQuantization = 8;
    private readonly int _positionQuantization = 14;
    private readonly int _textureCoordinateQuantization = 10;

    /// <summary>
    ///   Encoding speed. Values <see cref="MinSpeed"/> through <see cref="MaxSpeed"/>.
    /// </summary>
    public int EncodeSpeed
    {
        get => _encodeSpeed;
        init
        {
            ThrowIfSpeedIsInvalid(value);
            _encodeSpeed = value;
        }
    }

    /// <summary>
    ///   Decoding speed. Values <see cref="MinSpeed"/> through <see cref="MaxSpeed"/>.
    /// </summary>
    public int DecodeSpeed
    {
        get => _decodeSpeed;
        init
        {
            ThrowIfSpeedIsInvalid(value);
            _decodeSpeed = value;
        }
    }

    /// <summary>
    ///  Encoder's main strategy that defines what compression algorithms are used.
    /// </summary>
    public EncodingMethod CurrentEncodingMethod
    {
        get => _currentEncodingMethodValue;
        init
        {
            ThrowIfEncodingMethodIsInvalid(value);
            _currentEncodingMethodValue = value;
        }
    }

    /// <summary>
    ///   Number of bits for quantization of position attributes, 0 and <see cref="MinQuantization"/> through <see cref="MaxQuantization"/>.
    ///   More bits amount give better accuracy, but less compression rate.
    ///   0 is reserved as special value for "don't quantize data".
    /// </summary>
    public int PositionQuantization
    {
        get => _positionQuantization;
        init
        {
            ThrowIfQuantizationValueIsInvalid(value);

            _positionQuantization = value;
        }
    }

    /// <summary>
    ///   Number of bits for quantization of normal attributes, 0 and <see cref="MinQuantization"/> through <see cref="MaxQuantization"/>.
    ///   More bits amount give better accuracy, but less compression rate.
    /// </summary>
    public int NormalQuantization
    {
        get => _normalQuantization;
        init
        {
            ThrowIfQuantizationValueIsInvalid(value);

            _normalQuantization = value;
        }
    }

    /// <summary>
    /// Same rule as the other quantization properties: 0 turns quantization off, otherwise 1
    /// through 30 bits.
    /// </summary>
    public int TextureCoordinateQuantization
    {
        get => _textureCoordinateQuantization;
        init
        {
            ThrowIfQuantizationValueIsInvalid(value);
            _textureCoordinateQuantization = value;
        }
    }

    private static bool InRange(int value, int min, int max) =>
        min <= value && value <= max;

    /// <summary>
    /// Zero passes separately because it means "no quantization" and lies outside the 1-30 range.
    /// </summary>
    private static void ThrowIfQuantizationValueIsInvalid(int quantization)
    {
        ThrowIf.Precondition.Failed(quantization == NoQuantization || InRange(quantization, MinQuantization, MaxQuantization),
            $"Invalid quantization value! Valid quantization values: {NoQuantization} or {MinQuantization}-{MaxQuantization}");
    }

    private static void ThrowIfSpeedIsInvalid(int speed)
    {
        ThrowIf.Precondition.Failed(InRange(speed, MinSpeed, MaxSpeed), $"Invalid speed value! Valid speed values: {MinSpeed}-{MaxSpeed}");
    }

    private static void ThrowIfEncodingMethodIsInvalid(EncodingMethod value)
    {
        // Enum.IsDefined rejects casts such as (EncodingMethod)7, which would otherwise reach the
        // native call as a raw int.
        ThrowIf.Precondition.Failed(Enum.IsDefined(value), message: "Invalid encoding method!");
    }

    /// <summary>
    ///   Compression algorithm used by the Draco encoder.
    /// </summary>
    public enum EncodingMethod
    {
        /// <summary>
        ///   "Draco Mesh Sequential Encoder".
        /// </summary>
        Sequential = 0,

        /// <summary>
        ///   "Draco Mesh Edgebreaker Encoder".
        /// </summary>
        EdgeBreaking = 1
    }
}
