/*
 * Plain data holder for one product entry: public string fields plus static strings holding the
 * key name for each field.
 */
using UnityEngine;

public class Product
{
    public string id;
    public string type;
    public string name;
    public string currencyId;
    public string price;
    public string rate;
    public string extInfo;

    /// <summary>
    /// Every key value here equals the name of its matching field.
    /// </summary>
    public static string productId = "id";
    public static string productType = "type";
    public static string productName = "name";
    public static string productCurrentId = "currencyId";
    public static string productPrice = "price";
    public static string productRate = "rate";
    public static string productExtInfo = "extInfo";

}
