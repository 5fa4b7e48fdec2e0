namespace Common.ICtrls
{
	/// <summary>
	/// 辅助信号类型
	/// </summary>
	public enum AuxStyle
	{
		/// <summary>
		/// 不是辅助信号
		/// </summary>
		None,
		/// <summary>
		/// 过程梯度
		/// </summary>
		icGradient,
		/// <summary>
		/// 过程流速
		/// </summary>
		icFlowRate,
		/// <summary>
		/// 程序控温
		/// </summary>
		icProgTemp,
		/// <summary>
		/// 物理波长
		/// </summary>
		icProgWave,
		/// <summary>
		/// 压力色谱
		/// </summary>
		Pressure,
		/// <summary>
		/// 流速色谱
		/// </summary>
		FlowRate,
		/// <summary>
		/// 温度色谱
		/// </summary>
		Temperature,
	}
}
