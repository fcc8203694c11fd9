/*
 * Heartbeat progress: NotStarted is zero, then sent (1) and received (2).
 */
namespace QuadeZo.ObtaVo.Models
{
    public enum HeartBeatStatus
    {
        NotStarted = 0,
        HeartBeatSent,
        HeartBeatReceived
    }
}
