//通知采样器对象进样
using System.IO;
using System.Collections.Generic;

namespace Common.ICtrls
{
	/// <summary>
	/// 进样器对象的回调处理过程，回调处理过程的定义来自进样器对象。
	/// 回调部分有Host程序系统统一实现。
	/// </summary>
	/// <param name="injInfo">进样信息</param>
	/// <returns>false:暂停色谱图显示，但后续仍对数据预处理。true:继续显示色谱图</returns>
	public delegate bool InjectFinishHandler(IInjectInfo injInfo);
	/// <summary>
	/// Raised through OnCheckInstruReady by managers and samplers; the bool it returns is the
	/// host's answer on whether the instrument is ready.
	/// </summary>
	public delegate bool CheckInstruReadyHandler();
}

namespace Common.ICtrls
{
	//Sampler控件启动前的准备参数
	public interface IInjectInfo
	{
		int Volumn { get; }                                    //样品进样体积uL
		float EndTime { get; }                                 //采集结束时间min
		string Title { get; }                                  //样品标题
		int Counter { get; }                                   //样品进样次数
		bool Print { get; }              //打印报告
		IInjectInfo Clone();
	}

	/// <summary>
	/// Manager control for the device panel buttons: each of its three TriggerClick events carries
	/// Start, Stop, Abort or Exit for its mode and returns a bool.
	/// </summary>
	public interface IManage : ICtrl
	{
		event CheckInstruReadyHandler OnCheckInstruReady;
		event TriggerClick ViewBase;	                       //给设备顶板的按钮的触发事件
		event TriggerClick Sample;		                       //给设备顶板的按钮的触发事件
		event TriggerClick WaveScan;	                       //给设备顶板的按钮的触发事件
		bool WaveScanVisible { get; }	                       //WaveScan可用否，如联合测时WaveScan灰
		string WaveScanCurCompound { get; }	                   //指定Manage对象当前正在扫描的目标物质名
	}
    //Sampler控件
    //在这个接口部分，还有OnInstruShowStatus事件爱调用在分析作战那侧，上传状态到主程序的逻辑
	public interface ISampler : ICtrl
	{
		/// <summary>
		/// Pick_1_Inject begins an injection and OnInjectFinish reports its end; the handler's
		/// result decides whether the chromatogram keeps showing.
		/// </summary>
		event CheckInstruReadyHandler OnCheckInstruReady;
		void Pick_1_Inject();                                 //调用进样器开始进样
		event InjectFinishHandler OnInjectFinish;             //进样完成消息
	}

	public interface IMethod
	{
		void New();
		/// <summary>
		/// Read must take the fields in the same order and types that Write emits, because a
		/// BinaryReader stream has no field markers.
		/// </summary>
		void Read(BinaryReader br);
		void Write(BinaryWriter bw);
	}

	public interface INotify : ICtrl
	{
		IChannel Channel { get; }
		bool NotifyPeakChanging(float time, bool positive, bool start, float baseValue, float curValue);
	}

	public interface IResult : ICtrl
	{
		IChannel Channel { get; }
		void ShowResultPeaks(List<PeakV> peaks);	            //在指定的控件对象上显示吸收峰
	}
}
