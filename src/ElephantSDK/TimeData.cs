/*
 * Serializable wrapper carrying a single long field named time.
 */
namespace ElephantSDK
{
    [System.Serializable]
    public class TimeData
    {
        public long time;
    }
}
