/// <summary>
/// Cleaning (0) is the mop's type and is never sold; buyers want the types from 1 up.
/// </summary>
public enum ProductType
{
    Cleaning,
    Vegetables,
    Fruits,
    Drinks,
    Bakery
}
