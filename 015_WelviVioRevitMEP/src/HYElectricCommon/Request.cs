using System.Threading;

namespace HYElectricCommon
{
    /// <summary>
    /// 请求Id: what the illuminance check runs on (None: nothing pending).
    /// </summary>
    public enum RequestId
    {
        None,
        Range,
        CurrentViews,
        CurrentsProject
    }

    /// <summary>
    /// 请求: the one request the modeless window makes and the external event takes.
    /// </summary>
    public class Request
    {
        private int m_request;

        public RequestId Take()
        {
            return (RequestId)Interlocked.Exchange(ref m_request, 0);
        }

        public void Make(RequestId request)
        {
            Interlocked.Exchange(ref m_request, (int)request);
        }
    }
}
