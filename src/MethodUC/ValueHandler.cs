/*
 * Declares ValueHandler, which turns an arbitrary value into text.
 */
namespace Common.MethodUC
{
	public delegate string ValueHandler(object value);
}
