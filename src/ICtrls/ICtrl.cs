/*
 * Defines ICtrl, the base contract every instrument module control implements, together with the
 * instrument-mode and trigger enums and the status, log and control-list delegates it raises. The
 * host calls Instru_Login after login and Instru_Closing on shutdown. It reads Display and Method,
 * calls NotifyInstruChanged on each mode change, and subscribes to the events to receive auxiliary
 * values, status text and log entries.
 */
using System.Windows.Forms;
using System.Collections.Generic;

namespace Common.ICtrls
{
	/// <summary>
	/// Passed to NotifyInstruChanged as both the old and the new mode; ViewBase, Sample and
	/// WaveScan share their names with the three TriggerClick events of IManage.
	/// </summary>
	public enum InstruState
	{
		None,
		ViewBase,
		Sample,
		WaveScan,
	}

	public enum TriggerStyle
	{
		Start,                                                 //启动
		Stop,                                                  //停止
		Abort,                                                 //异常停止
		Exit,                                                  //退出
	}
    /// <summary>
    /// 触发对应的事件
    /// </summary>
	public delegate bool TriggerClick(TriggerStyle style);     //Start/Stop/Abort/Exit这四种操作
	public delegate void InstruShowStatusHandler(string action, string expression, int seconds);
	public delegate List<ICtrl> RetInstruCtrlsHandler();
	/// <summary>
	/// Besides the action and expression text, a log entry can carry raw bytes.
	/// </summary>
	public delegate void WriteLogHandler(string action, string expression, byte[] data);

	public interface ICtrl
	{
		string Name { get; }				                  					//控件关键词
		void Instru_Login();					                                //仪器登陆成功后控件的初始化出作
		void Instru_Closing();					                                //仪器关闭关闭后控件回收资源
		UserControl Display { get; }	                  		                //显示设备对象
		IMethod Method { get; }					                                //MethodUC方式对象
		bool DisplayMethodRefresh(bool read);	                                //主界面显示设备参数读或写方式对象
		void View(Content content);				                                //主界面设备参数问题的反馈
		event GetAuxiHandler OnGetAuxi;			                                //AnalysisInstru有关操作的委托
		event RetInstruCtrlsHandler OnRetInstruCtrls;                           //AnalysisInstru有关操作的委托
		void NotifyInstruChanged(InstruState old, InstruState state);           //对象状态变更后调用过程
		event InstruShowStatusHandler OnInstruShowStatus;                       //主界面状态进度条进度显示委托
		event WriteLogHandler        OnWriteLog;                                //将日志信息写到界面日志文本框的委托
	}
}
