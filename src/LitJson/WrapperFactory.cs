/*
 * Parameterless delegate returning an IJsonWrapper, so callers supply the concrete wrapper.
 */
namespace LitJson
{
	public delegate IJsonWrapper WrapperFactory ();
}
