using System;
using NorlaRix.registry;

namespace NorlaRix.progress
{
    /// <summary>
    /// Signals a cancelled progress operation; callers may supply their own message.
    /// </summary>
    public class ProgressCancelException : SystemException
    {
        public ProgressCancelException() : base(ModifyRegistry.Ⴄ(1322399480, 3)) { }
        public ProgressCancelException(string msg) : base(msg) { }
    }
}
