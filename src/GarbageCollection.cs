using System;

namespace ObnoNor
{
    /// <summary>
    /// 内存回收
    /// </summary>
    public static class GarbageCollection
    {
        /// <summary>
        /// Collects the managed heap, runs the pending finalizers (which release the flash
        /// library's handles) and collects what they freed.
        /// </summary>
        public static void ClearMemory()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }
    }
}
