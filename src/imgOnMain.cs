/*
 * Supplies the main window's icons as properties that each load their image on first access and
 * keep it for later calls. Each property passes a fixed image name to load, which comes from the
 * imgs base along with the directory given to the constructor. The property stores the result in
 * its own field. A null result is not kept, so the next access calls load again. No image is read
 * until its property is used.
 */
using System.Drawing;

namespace Common
{
    public class imgOnMain : imgs
    {
        /// <summary>
        /// There is one cache field per property, and each stays null until its property is first
        /// read.
        /// </summary>
        Image usrManager, instru, start, stop, chnl1, chnl2, winHorz, winVert, log, backup, insConfig, injTime,
            link0, link1, link2;
        Image sampler, detector, other;
        Image manage, notify, result, expInfo;
        Image sample, expInfo0, instru0;

        /// <summary>
        /// The directory goes to the imgs base unchanged, and no image is loaded here.
        /// </summary>
        public imgOnMain(string dir) : base(dir) { }
        /// <summary>
        /// The conditional assigns the field inside the expression, so the first read both loads
        /// and caches the image. Every property below follows the same pattern with its own name.
        /// </summary>
        public Image UsrManager { get { return usrManager == null ? usrManager = load("用户管理") : usrManager; } }
        public Image Instru { get { return instru == null ? instru = load("仪器") : instru; } }
        public Image Start { get { return start == null ? start = load("开始") : start; } }
        public Image Stop { get { return stop == null ? stop = load("停止") : stop; } }
        public Image Chnl1 { get { return chnl1 == null ? chnl1 = load("1") : chnl1; } }
        public Image Chnl2 { get { return chnl2 == null ? chnl2 = load("2") : chnl2; } }
        public Image WinHorz { get { return winHorz == null ? winHorz = load("水平") : winHorz; } }
        public Image WinVert { get { return winVert == null ? winVert = load("垂直") : winVert; } }
        public Image Log { get { return log == null ? log = load("日志") : log; } }
        public Image Backup { get { return backup == null ? backup = load("备份") : backup; } }
        public Image InsConfig { get { return insConfig == null ? insConfig = load("仪器配置") : insConfig; } }
        public Image InjTime { get { return injTime == null ? injTime = load("进样时间") : injTime; } }
        /// <summary>
        /// Link0, Link1 and Link2 are cached independently, so each is loaded once no matter how
        /// often the caller switches between them.
        /// </summary>
        public Image Link0 { get { return link0 == null ? link0 = load("0未连接") : link0; } }
        public Image Link1 { get { return link1 == null ? link1 = load("1已连接") : link1; } }
        public Image Link2 { get { return link2 == null ? link2 = load("2异常") : link2; } }

        public Image Sampler { get { return sampler == null ? sampler = load("ic进样器") : sampler; } }
        public Image Detector { get { return detector == null ? detector = load("ic检测器") : detector; } }
        public Image Other { get { return other == null ? other = load("ic其它") : other; } }
        public Image Manage { get { return manage == null ? manage = load("ic管理") : manage; } }
        public Image Notify { get { return notify == null ? notify = load("ic通知") : notify; } }
        public Image Result { get { return result == null ? result = load("ic结果") : result; } }
        public Image ExpInfo { get { return expInfo == null ? expInfo = load("实验信息") : expInfo; } }
        public Image Sample { get { return sample == null ? sample = load("数据采集") : sample; } }
        public Image ExpInfo0 { get { return expInfo0 == null ? expInfo0 = load("实验信息0") : expInfo0; } }
        public Image Instru0 { get { return instru0 == null ? instru0 = load("仪器0") : instru0; } }
    }
}
