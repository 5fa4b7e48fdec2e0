/*
 * Declares IProduct, the contract through which a product module gives the host its identity
 * strings and its main-window load and closing hooks. It also exposes a signed connection code
 * with a describing text and a form to open, the device controls split into logged-in and offline
 * lists, and a log event. The host reads ConnState and ConnInfo for the status display and opens
 * ConnFm when that status is clicked.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using U2000.analysis;

namespace Common.ICtrls
{
	public interface IProduct
	{
		/// <summary>
        /// 产品公司名称
		/// </summary>
		string Company { get; }

		/// <summary>
		/// 产品名称
		/// </summary>
		string Name { get; }

		/// <summary>
		/// 产品系统用途
		/// </summary>
		string Descript { get; }

        /// <summary>
        /// 主窗口加载
        /// </summary>
		void Main_Load();

        /// <summary>
        /// 主窗口关闭
        /// </summary>
		void Main_FormClosing();

		/// <summary>
        /// 网络连接状态：0表示已连接；正值表示连接丢失时的设备类型代码；负值表示正在登录的设备类型代码
		/// </summary>
		int ConnState { get; }

		/// <summary>
        /// 网络连接描述
		/// </summary>
		string ConnInfo { get; }

        /// <summary>
        /// 点击网络连接状态后显示的窗口
        /// </summary>
		Form ConnFm { get; }

        /// <summary>
        /// 所有已登录的设备控件
        /// </summary>
		List<ICtrl> OnCtrls { get; }

        /// <summary>
        /// 所有未登录的设备控件
        /// </summary>
		List<ICtrl> OffCtrls { get; }

        /// <summary>
        /// 写日志委托
        /// </summary>
		event WriteLogHandler OnWriteLog;
	}
}
