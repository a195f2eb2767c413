// Stand-in for Prime31's Google Play billing purchase record: only the product id the game reads.
public class GooglePurchase
{
    public string productId;
}
