/*
 * Delegates converting one value into another, one typed and public, one untyped and internal.
 */
namespace LitJson
{
	public delegate TValue ImporterFunc<TJson, TValue>(TJson input);
	internal delegate object ImporterFunc(object input);
}
