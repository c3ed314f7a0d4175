/*
 * A serializable pair of a box's product type and its product count.
 */
using System;

[Serializable]
public class BoxInfo
{
    public ProductType BoxProductType;
    public int ProductsInBox;
}
