/*
 * Declares six billing product identifiers, valued 0 through 5 in declaration order.
 */
namespace Cross.Android
{
    public enum BillingProductId
    {
        bowling_diamond_1,
        bowling_diamond_2,
        bowling_diamond_3,
        bowling_diamond_4,
        bowling_diamond_5,
        bowling_diamond_6,
    }
}
