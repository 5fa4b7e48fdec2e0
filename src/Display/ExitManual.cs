/*
 * Declares ExitManual, a callback that receives one manual-mode ManuCommand.
 */
namespace Common
{
namespace Display
{
	public delegate void ExitManual(U2000.analysis.ManuCommand command);
}
}
