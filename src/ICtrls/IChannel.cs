/*
 * Declares the auxiliary-signal description and the chromatography channel contract, whose events
 * push acquired values and full-scan points to subscribers.
 */
using U2000;

namespace Common.ICtrls
{
	public interface IAuxiSignal
	{
		AuxStyle Style { get; }
		string Name { get; }
		string Unit { get; }
	}
	/// <summary>
	/// The params array carries one value per signal of a multi-signal channel, so a handler should
	/// not assume a single value.
	/// </summary>
	public delegate void GetDataHandler(IChannel channel, params float[] values);
	public delegate void GetScanHandler(IChannel channel, float wave, float value);
	/// <summary>
	/// 色谱通道接口。表示整串色谱数据采集控制通道。要求每个通道都由相同的采样器对象控制。
	/// </summary>
	public interface IChannel : ICtrl
	{
        /// <summary>
        /// 获取检测器数据单位：mV(EC、CD、DAD、VWD、MWD、FLD、MED、ELSD、CAD、CorDAD); nRIU(RID); AU/cm(UV); uA(EC); uS/cm(COND)
        /// </summary>
		string DetectorUnit { get; }			//返回检测器数据单位

		float Frequence { get; }                //采集频率，单位sec-1

		void SetZero();							//采信期间，可能发现了涨落非常大的情况，立即重置基线

		event GetDataHandler OnGetData;                  //多元信号获取数据后触发事件
		event GetScanHandler OnGetScan;			//允许串联的检测器在全谱扫描状态下将数据传给其它检测器
	}
}
