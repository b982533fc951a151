/*
 * Exception whose message is the current action, with null turned into an empty string.
 */
using System;

namespace AlnoRio.grep {
    /// <summary>
    /// Grep中断いんたー
    /// </summary>
    class AbortException : Exception {
        internal AbortException(string currentAction) : base(String.IsNullOrEmpty(currentAction) ? "" : currentAction) { }
    }

}
