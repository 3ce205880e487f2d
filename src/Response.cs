/// <summary>
/// Shared constants for callback JSON: the numeric type codes SDKUnityCallbackListener compares
/// against, and key names for reading results.
/// </summary>
public class Response
{
    public static long LISTENER_TYPE_INIT = 100L;
    public static long LISTENER_TYPE_PAY = 101L;
    public static long LISTENER_TYPE_EXIT = 102L;

    public static string CODE = "code";
    public static string STATUS = "status";
    public static string MESSAGE = "message";
    public static string TYPE = "type";
    public static string DATA = "data";
    public static string TRADEID = "tradeId";
}
