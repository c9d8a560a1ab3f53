namespace Galmeria.ModelsRepository.DataProvider;

/// <summary>
/// A spinning readers-writer lock for very short sections: many readers or one writer. The state is
/// the number of readers, or -1 while a writer holds it; it is not reentrant and cannot be upgraded.
/// </summary>
internal sealed class LockFreeReadWriteState
{
    private const int WriterState = -1;

    private int _state;

    public ReadStateDisposable UsingReadState()
    {
        var spinWait = new SpinWait();
        while (true)
        {
            var state = Volatile.Read(ref _state);
            if (state != WriterState && Interlocked.CompareExchange(ref _state, state + 1, state) == state)
            {
                return new ReadStateDisposable(this);
            }

            spinWait.SpinOnce();
        }
    }

    public WriteStateDisposable UsingWriteState()
    {
        var spinWait = new SpinWait();
        while (Interlocked.CompareExchange(ref _state, WriterState, 0) != 0)
        {
            spinWait.SpinOnce();
        }

        return new WriteStateDisposable(this);
    }

    public readonly struct ReadStateDisposable : IDisposable
    {
        private readonly LockFreeReadWriteState _owner;

        internal ReadStateDisposable(LockFreeReadWriteState owner)
        {
            _owner = owner;
        }

        public void Dispose() => Interlocked.Decrement(ref _owner._state);
    }

    public readonly struct WriteStateDisposable : IDisposable
    {
        private readonly LockFreeReadWriteState _owner;

        internal WriteStateDisposable(LockFreeReadWriteState owner)
        {
            _owner = owner;
        }

        public void Dispose() => Volatile.Write(ref _owner._state, 0);
    }
}
