/// <summary>
/// Prices in diamonds. The lengths of the price tables are the numbers of items of each kind.
/// </summary>
public class ConstantData {

	public const int continue_Price = 10;

	public static readonly int[] weightPrice_List = { 0, 100, 200, 300, 400, 500, 600, 700 };
	public static readonly int[] linePrice_List = { 0, 100, 200, 300, 400, 500 };
	public static readonly int[] curvePrice_List = { 0, 100, 200, 300, 400, 500, 600, 700, 800 };
	public static readonly int[] colorPrice_List = { 0, 100, 100, 100, 200, 200, 200, 300, 300, 300 };
}
