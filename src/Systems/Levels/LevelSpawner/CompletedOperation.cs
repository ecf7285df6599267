namespace LanroTra.Systems.Levels.LevelSpawner
{
    /// <summary>
    /// An operation that has already finished with its result.
    /// </summary>
    public class CompletedOperation<T>
    {
        public T Result { get; }

        public CompletedOperation(T result)
        {
            Result = result;
        }

        public T WaitForCompletion() => Result;
    }
}
