/*
 * Internal enum naming five conditions, InArray through Value, for LitJson code.
 */
namespace LitJson
{

	internal enum Condition {
		InArray,
		InObject,
		NotAProperty,
		Property,
		Value
	}
}
