/*
 * Holds a pair of typed values that only the constructor can assign. The static New helper lets
 * the compiler infer both type arguments from the values passed in.
 */
namespace Saltr.UnitySdk.Utils
{
    public static class SLTTuple
    {
        /// <summary>
        /// Calling the generic class constructor directly would require writing both type arguments
        /// by hand.
        /// </summary>
        public static SLTTuple<T1, T2> New<T1, T2>(T1 first, T2 second)
        {
            return new SLTTuple<T1, T2>(first, second);
        }
    }
}

namespace Saltr.UnitySdk.Utils
{
    public class SLTTuple<T1, T2>
    {
        public SLTTuple(T1 first, T2 second)
        {
            First = first;
            Second = second;
        }

        public T1 First { get; private set; }
        public T2 Second { get; private set; }
    }
}
