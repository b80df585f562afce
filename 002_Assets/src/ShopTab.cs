/// <summary>
/// Holds constant integer ids for three shop tabs, numbered 0 to 2.
/// </summary>
public static class ShopTab
{
    public const int PAYMENT = 0;
    public const int ITEM = 1;
    public const int LIMITED = 2;
}
