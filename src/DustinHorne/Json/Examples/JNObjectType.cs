/*
 * Names two object kinds for the JSON examples: BaseClass and SubClass.
 */
namespace DustinHorne.Json.Examples
{
	public enum JNObjectType
	{
		BaseClass,
		SubClass
	}
}
