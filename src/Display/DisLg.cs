/*
 * Describes the visible plot window as from/to pairs on the x, y and z axes. It offers default
 * resets, a rule enforcing minimum x and y spans, shifting, comparison and copying. Its binary
 * layout is an Int32 version 0 followed by the six floats in x, y, z order.
 */
namespace Common.Display
{
    /// <summary>
    /// 曲线显示范围
    /// </summary>
    public class DisLg
    {
        #region 成员变量

        /// <summary>显示区域X轴的开始坐标</summary>
        public float xFrom;
        /// <summary>显示区域X轴的结束坐标</summary>
        public float xTo;
        /// <summary>显示区域Y轴的开始坐标</summary>
        public float yFrom;
        /// <summary>显示区域Y轴的结束坐标</summary>
        public float yTo;
        /// <summary>显示区域Z轴的开始坐标</summary>
        public float zFrom;
        /// <summary>显示区域Z轴的结束坐标</summary>
        public float zTo;

        #endregion

        #region 显示范围复位

        /// <summary>复位X轴范围</summary>
        public void ResetX() { xFrom = 0; xTo = 2; }
        /// <summary>复位Y轴范围</summary>
        public void ResetY() { yFrom = -10; yTo = 120; }
        /// <summary>复位Z轴范围</summary>
        public void ResetZ() { zFrom = -30; zTo = 2000; }

        /// <summary>缺省的构造方式</summary>
        public DisLg(bool init)
        {
            // With init false every bound stays 0 until the caller sets it.
            if (!init) return;

            ResetX(); ResetY(); ResetZ();
        }

        /// <summary>保证显示范围有效</summary>
        public void Validate()
        {
            // A span below 0.1 on x or below 1 on y, including a reversed range, moves the end
            // past the start: xFrom 2 and xTo 2.05 give xTo 2.1. Z is not checked.
            if (X < 0.1f) xTo = xFrom + 0.1f; // 最小显示方位
            if (Y < 1) yTo = yFrom + 1;
        }

        /// <summary>平移显示范围</summary>
        public void Offset(float x, float y)
        {
            // Only x and y move; their spans stay the same and z is untouched.
            xFrom += x; xTo += x; yFrom += y; yTo += y;
        }

        /// <summary>还原X值的振动范围</summary>
        public float X{ get { return xTo - xFrom; } }
        /// <summary>还原Y值的振动范围</summary>
        public float Y { get { return yTo - yFrom; } }
        /// <summary>Z值的范围</summary>
        public float Z { get { return zTo - zFrom; } }

        /// <summary>比较显示范围是否相同</summary>
        /// <param name="disLg">指定的比较对象</param>
        /// <param name="y">相比较的是y轴还是z轴</param>
        public bool Equals(DisLg disLg, bool y)
        {
            if (disLg == null) return false;

            // The y flag picks whether the y or the z pair is compared along with x; floats are
            // compared exactly.
            return y ?
                xFrom == disLg.xFrom && xTo == disLg.xTo && yFrom == disLg.yFrom && yTo == disLg.yTo :
                xFrom == disLg.xFrom && xTo == disLg.xTo && zFrom == disLg.zFrom && zTo == disLg.zTo;
        }

        /// <summary>将参数复制为指定对象的完全拷贝</summary>
        public void LoadFrom(DisLg disLg)
        {
            // All six values are copied, so the two objects stay independent afterwards; a null
            // argument throws.
            this.xFrom = disLg.xFrom; this.xTo = disLg.xTo;
            this.yFrom = disLg.yFrom; this.yTo = disLg.yTo;
            this.zFrom = disLg.zFrom; this.zTo = disLg.zTo;
        }
        /// <summary>返回完全拷贝</summary>
        public DisLg Clone() { DisLg lg = new DisLg(true); lg.LoadFrom(this); return lg; }

        #endregion

        #region 存储

        /// <summary>写入文件</summary>
        public void Write(System.IO.BinaryWriter bw)
        {
            // The leading 0 is the format version that Read switches on.
            bw.Write(0);
            bw.Write(xFrom);
            bw.Write(xTo);
            bw.Write(yFrom);
            bw.Write(yTo);
            bw.Write(zFrom);
            bw.Write(zTo);
        }
        /// <summary>从文件中读取</summary>
        public void Read(System.IO.BinaryReader br)
        {
            int i = br.ReadInt32();
            // For any other version only the tag is read, and every field keeps its previous
            // value.
            switch (i)
            {
                case 0:
                    this.xFrom = br.ReadSingle();
                    this.xTo = br.ReadSingle();
                    this.yFrom = br.ReadSingle();
                    this.yTo = br.ReadSingle();
                    this.zFrom = br.ReadSingle();
                    this.zTo = br.ReadSingle();
                    break;
            }
        }

        #endregion
    }
}
