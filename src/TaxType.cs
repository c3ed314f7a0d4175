/// <summary>
/// Runs 0..n-1 without gaps: TaxContainer names its taxes by these values.
/// </summary>
public enum TaxType
{
    Rent,
    Electricity,
    Water
}
