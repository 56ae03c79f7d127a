namespace FenveTor.Hyperion.Supports
{
    /// <summary>
    /// HTTP status codes that Api.ashx sets on its JSON error responses; the client script tells
    /// the kinds of failure apart by them.
    /// </summary>
    public class WebHttpErrorCodes
    {
        public static readonly WebHttpErrorCodes Default = new WebHttpErrorCodes();

        public int UnautorizedAccess => 401;

        public int ConcurrentLayout => 409;

        public int SqlTimeOut => 504;

        public int CustomErrorCode => 500;
    }
}
