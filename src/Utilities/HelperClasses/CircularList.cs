using System.Collections.Generic;

namespace LanroTra.Utilities.HelperClasses
{
    /// <summary>
    /// A list whose items are read from the front or the back
    /// with an index that wraps around the list's length.
    /// </summary>
    public class CircularList<T> : List<T>
    {
        public T GetBack(int i)
        {
            // Index counted from the end: i = 0 gives the last item, and i = Count gives it again.
            // Count 0 throws DivideByZeroException, and a negative i can produce an out-of-range
            // index.
            int index = Count - (i % Count) - 1;
            return this[index];
        }

        public T GetFront(int i)
        {
            // One-based from the front: i = 1 gives the first item. i = 0 gives -1 and throws, and
            // Count 0 throws DivideByZeroException.
            int index = (i - 1) % Count;
            return this[index];
        }
    }
}
