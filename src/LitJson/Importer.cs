/*
 * Delegate types that convert an input value into an output value, generic or untyped.
 */
namespace LitJson
{
	public delegate TValue ImporterFunc<TJson, TValue> (TJson input);
	delegate object ImporterFunc (object input);
}
