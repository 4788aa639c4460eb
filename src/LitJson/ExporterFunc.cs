/*
 * Delegates that write a value to a JsonWriter, one typed and public, one object-based and
 * internal.
 */
namespace LitJson
{
	public delegate void ExporterFunc<T>(T obj, JsonWriter writer);
	internal delegate void ExporterFunc(object obj, JsonWriter writer);
}
