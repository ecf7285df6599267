/*
 * Serializable wrapper holding a list of ElephantRequest items as one queue.
 */
using System.Collections.Generic;

namespace ElephantSDK
{
    [System.Serializable]
    public class QueueData
    {
        public List<ElephantRequest> queue;
    }
}
