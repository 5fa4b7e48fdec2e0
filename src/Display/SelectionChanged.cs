/*
 * Declares SelectionChanged, which passes the newly selected object.
 */
using U2000;

namespace Common.Display
{
	public delegate void SelectionChanged(object current);
}
