/*
 * Parameterless delegate returning an IJsonWrapper, for producing wrappers on demand.
 */
namespace LitJson
{
	public delegate IJsonWrapper WrapperFactory();
}
