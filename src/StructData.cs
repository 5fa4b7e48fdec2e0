/*
 * Declares the log entry kinds and two delegates taking variable argument lists, one of which also
 * receives a BackgroundWorker.
 */
using Common.Data;
using Common.Display;
using U2000;

namespace Common
{
	//为保证兼容性, 不要删除
	public enum LogItemStyle
	{
		None,
		Sample,
		RptPrint,
		InsConfig,  //仪器参数
		InsConfig1,  //仪器附加参数
		InsConfig2,  //仪器调节动作
	}

	public delegate object[] MyBkgndHandler(System.ComponentModel.BackgroundWorker bgw, params object[] paras);
	public delegate object[] MyHandler(params object[] paras);
}
