/// <summary>
/// The in-app products; NineAppsConstants.ProductNames maps each to its store name.
/// </summary>
public enum ProductName
{
    DiamondPack_500,
    DiamondPack_1050,
    DiamondPack_3000,
    DiamondPack_4500,
    DiamondPack_7250
}
