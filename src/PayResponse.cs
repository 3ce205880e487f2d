/// <summary>
/// Keys of the payment data the 9Apps SDK sends in the DATA of a pay answer.
/// </summary>
public class PayResponse
{
    public static string PRO_NAME = "proName";
    public static string PAY_TYPE = "payType";
    public static string ORDER_STATUS = "orderStatus";
}
