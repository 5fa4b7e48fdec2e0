using U2000;
using Common.Data;
using Common.Display;
using U2000.BTSH.V950.DevI;

namespace Common.Display
{
	/// <summary>
	/// 色谱图坐标范围状态
	/// </summary>
	enum RangeState { None, Valid, Invalid }
}
