/*
 * Delegate types that write an object, typed or untyped, to a JsonWriter.
 */
namespace LitJson
{
	public delegate void ExporterFunc<T> (T obj, JsonWriter writer);
	delegate void ExporterFunc (object obj, JsonWriter writer);
}
