namespace Galmeria.ModelsRepository.DataProvider;

// copy-pasted from array class
internal static class HashHelpers
{
    /// <summary>
    /// Rotates h1 left by 5 bits, adds h1, then XORs with h2. Overflow wraps, because unchecked
    /// arithmetic is the default.
    /// </summary>
    public static int Combine(int h1, int h2)
    {
        // RyuJIT optimizes this to use the ROL instruction
        // Related GitHub pull request: https://github.com/dotnet/coreclr/pull/1830
        uint rol5 = (uint)h1 << 5 | (uint)h1 >> 27;
        return ((int)rol5 + h1) ^ h2;
    }
}
