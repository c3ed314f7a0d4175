/// <summary>
/// Product infos indexed by ProductType value; its object is tagged ProductsInfo.
/// </summary>
public class ProductsInformation : Singleton<ProductsInformation>
{
    public ProductInfo[] Products;
}
