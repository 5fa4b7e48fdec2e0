/*
 * Declares GetAuxiHandler, which passes one reading of one auxiliary signal.
 */
namespace Common.ICtrls
{
	public delegate void GetAuxiHandler(IAuxiSignal signal, float value);
}
