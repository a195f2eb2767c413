// Stand-in for Prime31's Google Play billing product details: product id and display price.
public class GoogleSkuInfo
{
    public string productId;
    public string price;
}
