/*
 * Declares ShowBackupInfoHandler, which receives one U20 instance.
 */
namespace Common.Data
{
	public delegate void ShowBackupInfoHandler(U20 u20);
}
