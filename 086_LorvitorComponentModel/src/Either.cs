using System;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// A simple either implementation. Holds one or the other value.
    /// Can be used when you need to return either the success result or a unexpected error with the same method.
    /// </summary>
    /// <remarks>
    /// For an in-depth explanation about what it is and how it works, see <a href="https://github.com/louthy/language-ext/wiki/Either">Language-ext</a>.
    /// Example of use: Device Framework.
    /// </remarks>
    /// <typeparam name="TE"> The exception type in the either. TE : Exception means that it must be an exception type.</typeparam>
    /// <typeparam name="TR"> The result type in the either.</typeparam>
    public class Either<TE, TR> where TE : Exception
    {
        /// <summary>
        /// Exactly one of Result and Exception is set. Check IsException before reading either of
        /// them.
        /// </summary>
        public TR? Result { get; }

        public TE? Exception { get; }

        public readonly bool IsException;

        private Either(TE exception)
        {
            Exception = exception;
            IsException = true;
        }

        private Either(TR right)
        {
            Result = right;
            IsException = false;
        }

        /// <summary>
        /// Lets a method return either an exception or a result directly through implicit
        /// conversion. If TR and TE were related types, the conversion would be ambiguous.
        /// </summary>
        public static implicit operator Either<TE, TR>(TE exception)
        {
            return new Either<TE, TR>(exception);
        }

        public static implicit operator Either<TE, TR>(TR right)
        {
            return new Either<TE, TR>(right);
        }

        //Match the two possible outcomes
        public T Match<T>(Func<TE, T> leftFunc, Func<TR, T> rightFunc)
        {
            if (!IsException)
            {
                // The null-forgiving operator is valid here because the constructor that clears
                // IsException always sets Result.
                return rightFunc(Result!);
            }
            return leftFunc(Exception!);
        }

        public Validation ToValidation()
        {
            // Only the message is kept; the exception type and stack trace are dropped.
            return !IsException ? Validation.Success : Validation.Failure(Exception!.Message);
        }
    }
}
