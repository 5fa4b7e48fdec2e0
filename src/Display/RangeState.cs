using U2000;
using Common.Data;
using Common.Display;

namespace Common.Display
{
	/// <summary>
	/// 色谱图坐标范围状态
	/// </summary>
	enum RangeState { None, Valid, Invalid }
}
