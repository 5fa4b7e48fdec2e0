/*
 * Loads the program's images from folders under the application's Config\Images directory on first
 * use and keeps each one for later calls. Imgs exposes one static instance per folder. Each class
 * derived from imgs stores its subfolder, and each property calls load with a base file name; load
 * builds the full path and hands it to LoadImage. LoadImage takes a file with that name and any
 * extension, and for still bitmaps makes the top-left pixel's colour transparent. Combine draws a
 * small image onto the bottom-right corner of a copy of a larger one, and GetIcon wraps a bitmap
 * as an Icon.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Common
{
	/// <summary>
	/// Static entry point; the folder instances below are created once, when the class is first
	/// used, and all callers share the Image objects they hand out.
	/// </summary>
	public class Imgs
	{
		/// <summary>
		/// 将图片转换成图标
		/// </summary>
		/// <param name="image">位图</param>
		/// <returns></returns>
		public static Icon GetIcon(Image image)
		{
			// Only a Bitmap can give an icon handle; any other image, and null, gives null.
			return image is Bitmap ? Icon.FromHandle((image as Bitmap).GetHicon()) : null;
		}
		/// <summary>
		/// Fixed middle part of every path, appended to Application.StartupPath; it begins and ends
		/// with a backslash so the pieces join by plain concatenation.
		/// </summary>
		public static string dir = "\\Config\\Images\\";

		/// <summary>
		/// Each subfolder name ends with a backslash because load joins the path pieces with +, not
		/// Path.Combine.
		/// </summary>
		public static imgPublic Public = new imgPublic("公开项\\");
		public static imgCommon Common = new imgCommon("公用\\");
		public static imgItgResult ItgResult = new imgItgResult("显示&积分\\");
		public static imgLog Log = new imgLog("日志\\");
		public static imgUser User = new imgUser("用户\\");
		public static imgOnMain OnMain = new imgOnMain("在线\\");
		public static imgOffMainGnl OffMainGnl = new imgOffMainGnl("离线gnl\\");
	}

	public abstract class imgs
	{
		/// <summary>
		/// dir is the subfolder relative to Imgs.dir and must end with a backslash.
		/// </summary>
		public imgs(string dir)
		{
			this.dir = dir;
		}
		protected Image load(string file)
		{
			// The path is the startup folder + Imgs.dir + this subfolder + the base name, with no
			// extension; transparency is always requested here.
			return LoadImage(Application.StartupPath + Imgs.dir + dir + file, true);
		}
		static Image LoadImage(string file, bool transparent)
		{
			try
			{
				// The path has no extension yet, so its last part serves as a search pattern
				// inside its folder.
				string dir = Path.GetDirectoryName(file);
				string file_name = Path.GetFileName(file);
				// The pattern name.* finds the image whatever its extension. The first file
				// GetFiles lists is used; if that file fails to load, the catch returns null
				// without trying the rest.
				string[] fs = Directory.GetFiles(dir, file_name + ".*");
				for (int i = 0; i < fs.Length; i++)
				{
					Image img = Image.FromFile(fs[i]);
					// Animated images are returned as they are; only still bitmaps get a
					// transparent colour.
					if (!ImageAnimator.CanAnimate(img) && img is Bitmap && transparent)
					{
						Bitmap bitmap = img as Bitmap;
						// The top-left pixel's colour is taken as the background, so every pixel
						// of that colour becomes transparent, wherever it sits in the image.
						Color color = bitmap.GetPixel(0, 0);
						bitmap.MakeTransparent(color);
					}
					if (img != null) return img;
				}
				// No matching file gives null; so do a missing folder and an unreadable file,
				// through the catch.
				return null;
			}
			catch { return null; }
		}
		/// <summary>
		/// Returns a copy of main with the pixels of assist drawn into its bottom-right corner,
		/// skipping pixels of the key colour.
		/// </summary>
		public static Image Combine(Image main, Image assist)
		{
			// A null main gives null; a null or non-Bitmap assist gives an unchanged copy of main.
			if (main == null) return null;
			// Cloning means a shared cached image passed as main is never altered.
			Image image = (Image)main.Clone();
			if (image is Bitmap && assist is Bitmap)
			{
				Bitmap b = image as Bitmap;
				Bitmap m = assist as Bitmap;
				// assist must be strictly smaller in both dimensions; a 16x16 assist on a 16x32
				// main returns the copy unchanged.
				if (b.Width <= m.Width || b.Height <= m.Height) return image;
				//组合起来
				int left = b.Width - m.Width;
				// With a 32x32 main and a 16x16 assist, left = 16 and bottom = 16, so assist
				// covers x and y from 16 to 31, the bottom-right quarter.
				int bottom = b.Height - m.Height;
				// As in LoadImage, the top-left colour of assist is a key: pixels of that colour
				// are skipped and main's pixels stay visible there.
				Color tp = m.GetPixel(0, 0);
				for (int y = 0; y < m.Height; y++)
					for (int x = 0; x < m.Width; x++)
					{
						Color p = m.GetPixel(x, y);
						if (p != tp)
							b.SetPixel(left + x, bottom + y, p);
					}
			}
			return image;
		}

		/// <summary>
		/// The subfolder set by the constructor and read by load.
		/// </summary>
		protected string dir = "";
	}

	/// <summary>
	/// 常用项的图片类
	/// </summary>
	public class imgCommon : imgs
	{
		public imgCommon(string dir): base(dir){}

		/// <summary>
		/// 方法
		/// </summary>
		public Image Method
		{
			get
			{
				// The first get calls load and stores the result, and later gets return the stored
				// image. If load returned null, the field stays null and every later get searches
				// the folder again. Every image property in these classes works this way.
				if (method == null) return method = load("方法");
				else return method;
			}
		}
		private Image method;

		/// <summary>
		/// 预览
		/// </summary>
		public Image Preview
		{
			get
			{
				if (preview == null) return preview = load("预览");
				else return preview;
			}
		}
		private Image preview;

		/// <summary>
		/// 打印
		/// </summary>
		public Image Print
		{
			get
			{
				if (print == null) return print = load("打印");
				else return print;
			}
		}
		private Image print;

		/// <summary>
		/// 关于
		/// </summary>
		public Image About
		{
			get
			{
				if (about == null) return about = load("关于");
				else return about;
			}
		}
		private Image about;

		/// <summary>
		/// 清除校正点
		/// </summary>
		public Image ClearLevels
		{
			get
			{
				if (clearLevels == null) return clearLevels = load("清除校正点");
				else return clearLevels;
			}
		}
		private Image clearLevels;

		/// <summary>
		/// 新建
		/// </summary>
		public Image New
		{
			get
			{
				if (neW == null) return neW = load("新建");
				else return neW;
			}
		}
		private Image neW;

		/// <summary>
		/// 打开
		/// </summary>
		public Image Open
		{
			get
			{
				if (open == null) return open = load("打开");
				else return open;
			}
		}
		private Image open;

		/// <summary>
		/// 保存
		/// </summary>
		public Image Save
		{
			get
			{
				if (save == null) return save = load("保存");
				else return save;
			}
		}
		private Image save;

		/// <summary>
		/// 另存
		/// </summary>
		public Image Saveas
		{
			get
			{
				if (saveas == null) return saveas = load("另存");
				else return saveas;
			}
		}
		private Image saveas;

		/// <summary>
		/// 保存全部
		/// </summary>
		public Image Saveall
		{
			get
			{
				if (saveall == null) return saveall = load("保存全部");
				else return saveall;
			}
		}
		private Image saveall;

		/// <summary>
		/// 全关闭
		/// </summary>
		public Image Closeall
		{
			get
			{
				if (closeall == null) return closeall = load("全关闭");
				else return closeall;
			}
		}
		private Image closeall;

		/// <summary>
		/// 删除
		/// </summary>
		public Image Delete
		{
			get
			{
				if (delete == null) return delete = load("删除");
				else return delete;
			}
		}
		private Image delete;

		/// <summary>
		/// 方法0
		/// </summary>
		public Image Method0
		{
			get
			{
				// The names ending in 0 are separate files in the same folder, each loaded and
				// cached on its own.
				if (method0 == null) return method0 = load("方法0");
				else return method0;
			}
		}
		private Image method0;

		/// <summary>
		/// 预览0
		/// </summary>
		public Image Preview0
		{
			get
			{
				if (preview0 == null) return preview0 = load("预览0");
				else return preview0;
			}
		}
		private Image preview0;

		/// <summary>
		/// 打印
		/// </summary>
		public Image Print0
		{
			get
			{
				if (print0 == null) return print0 = load("打印0");
				else return print0;
			}
		}
		private Image print0;

		/// <summary>
		/// 打开
		/// </summary>
		public Image Open0
		{
			get
			{
				if (open0 == null) return open0 = load("打开0");
				else return open0;
			}
		}
		private Image open0;

		/// <summary>
		/// 保存0
		/// </summary>
		public Image Save0
		{
			get
			{
				if (save0 == null) return save0 = load("保存0");
				else return save0;
			}
		}
		private Image save0;

		/// <summary>
		/// 另存0
		/// </summary>
		public Image Saveas0
		{
			get
			{
				if (saveas0 == null) return saveas0 = load("另存0");
				else return saveas0;
			}
		}
		private Image saveas0;

		/// <summary>
		/// 保存全部0
		/// </summary>
		public Image Saveall0
		{
			get
			{
				if (saveall0 == null) return saveall0 = load("保存全部0");
				else return saveall0;
			}
		}
		private Image saveall0;

		/// <summary>
		/// 全关闭0
		/// </summary>
		public Image Closeall0
		{
			get
			{
				if (closeall0 == null) return closeall0 = load("全关闭0");
				else return closeall0;
			}
		}
		private Image closeall0;
	}

	/// <summary>
	/// 公开项的图片类
	/// </summary>
	public class imgPublic : imgs
	{
		public imgPublic(string dir): base(dir){}

		/// <summary>
		/// 软件
		/// </summary>
		public Image Software
		{
			get
			{
				if (software == null) return software = load("软件");
				else return software;
			}
		}
		private Image software;

		/// <summary>
		/// 在线溅屏
		/// </summary>
		public Image SplashOn
		{
			get
			{
				if (splashOn == null) return splashOn = load("在线溅屏");
				else return splashOn;
			}
		}
		private Image splashOn;

		/// <summary>
		/// 离线溅屏
		/// </summary>
		public Image SplashOff
		{
			get
			{
				if (splashOff == null) return splashOff = load("离线溅屏");
				else return splashOff;
			}
		}
		private Image splashOff;

		/// <summary>
		/// 关于
		/// </summary>
		public Image About
		{
			get
			{
				// Same base name as imgCommon.About, but load looks in this class's own subfolder,
				// so it is a different file with a separate cache.
				if (about == null) return about = load("关于");
				else return about;
			}
		}
		private Image about;
	}

	/// <summary>
	/// 显示和积分的图片类
	/// </summary>
	public class imgItgResult : imgs
	{
		public imgItgResult(string dir): base(dir) { }

		/// <summary>
		/// 峰显示1
		/// </summary>
		public Image PeakStyle0
		{
			get
			{
				// Property names count from 0 while the file names count from 1: PeakStyle0 loads
				// the file ending in 1, PeakStyle2 the one ending in 3.
				if (peakStyle0 == null) return peakStyle0 = load("峰显示1");
				else return peakStyle0;
			}
		}
		private Image peakStyle0;

		/// <summary>
		/// 峰显示2
		/// </summary>
		public Image PeakStyle1
		{
			get
			{
				if (peakStyle1 == null) return peakStyle1 = load("峰显示2");
				else return peakStyle1;
			}
		}
		private Image peakStyle1;

		/// <summary>
		/// 峰显示3
		/// </summary>
		public Image PeakStyle2
		{
			get
			{
				if (peakStyle2 == null) return peakStyle2 = load("峰显示3");
				else return peakStyle2;
			}
		}
		private Image peakStyle2;

		/// <summary>
		/// 噪音漂移1
		/// </summary>
		public Image NoiseDrift0
		{
			get
			{
				if (noiseDrift0 == null) return noiseDrift0 = load("噪音漂移1");
				else return noiseDrift0;
			}
		}
		private Image noiseDrift0;

		/// <summary>
		/// 噪音漂移2
		/// </summary>
		public Image NoiseDrift1
		{
			get
			{
				if (noiseDrift1 == null) return noiseDrift1 = load("噪音漂移2");
				else return noiseDrift1;
			}
		}
		private Image noiseDrift1;

		/// <summary>
		/// 噪音漂移3
		/// </summary>
		public Image NoiseDrift2
		{
			get
			{
				if (noiseDrift2 == null) return noiseDrift2 = load("噪音漂移3");
				else return noiseDrift2;
			}
		}
		private Image noiseDrift2;

		/// <summary>
		/// 添加正峰
		/// </summary>
		public Image AddPosi
		{
			get
			{
				if (addPosi == null) return addPosi = load("添加正峰");
				else return addPosi;
			}
		}
		private Image addPosi;

		/// <summary>
		/// 添加负峰
		/// </summary>
		public Image AddNeg
		{
			get
			{
				if (addNeg == null) return addNeg = load("添加负峰");
				else return addNeg;
			}
		}
		private Image addNeg;

		/// <summary>
		/// 删除峰
		/// </summary>
		public Image DeletePeak
		{
			get
			{
				if (deletePeak == null) return deletePeak = load("删除峰");
				else return deletePeak;
			}
		}
		private Image deletePeak;

		/// <summary>
		/// 分割峰
		/// </summary>
		public Image SplitPeak
		{
			get
			{
				if (splitPeak == null) return splitPeak = load("分割峰");
				else return splitPeak;
			}
		}
		private Image splitPeak;

		/// <summary>
		/// 移动谷点
		/// </summary>
		public Image MoveVale
		{
			get
			{
				if (moveVale == null) return moveVale = load("移动谷点");
				else return moveVale;
			}
		}
		private Image moveVale;

		/// <summary>
		/// 单峰化
		/// </summary>
		public Image SinglePeak
		{
			get
			{
				if (singlePeak == null) return singlePeak = load("单峰化");
				else return singlePeak;
			}
		}
		private Image singlePeak;

		/// <summary>
		/// 保持基线
		/// </summary>
		public Image HoldBase
		{
			get
			{
				if (holdBase == null) return holdBase = load("保持基线");
				else return holdBase;
			}
		}
		private Image holdBase;

		/// <summary>
		/// 前切
		/// </summary>
		public Image TgntHead
		{
			get
			{
				if (tgntHead == null) return tgntHead = load("前切");
				else return tgntHead;
			}
		}
		private Image tgntHead;

		/// <summary>
		/// 拖尾
		/// </summary>
		public Image TgntTail
		{
			get
			{
				if (tgntTail == null) return tgntTail = load("拖尾");
				else return tgntTail;
			}
		}
		private Image tgntTail;

		/// <summary>
		/// 前水平
		/// </summary>
		public Image ForwHorz
		{
			get
			{
				if (forwHorz == null) return forwHorz = load("前水平");
				else return forwHorz;
			}
		}
		private Image forwHorz;

		/// <summary>
		/// 后水平
		/// </summary>
		public Image BackHorz
		{
			get
			{
				if (backHorz == null) return backHorz = load("后水平");
				else return backHorz;
			}
		}
		private Image backHorz;

		/// <summary>
		/// 编组
		/// </summary>
		public Image Group
		{
			get
			{
				if (group == null) return group = load("编组");
				else return group;
			}
		}
		private Image group;

		/// <summary>
		/// 新建文本
		/// </summary>
		public Image NewText
		{
			get
			{
				if (newText == null) return newText = load("新建文本");
				else return newText;
			}
		}
		private Image newText;

		/// <summary>
		/// 新建箭头
		/// </summary>
		public Image NewArrow
		{
			get
			{
				if (newArrow == null) return newArrow = load("新建箭头");
				else return newArrow;
			}
		}
		private Image newArrow;

		/// <summary>
		/// 清除标签
		/// </summary>
		public Image Clear1
		{
			get
			{
				if (clear1 == null) return clear1 = load("清除标签");
				else return clear1;
			}
		}
		private Image clear1;

		/// <summary>
		/// 清除全部
		/// </summary>
		public Image ClearAll
		{
			get
			{
				if (clearAll == null) return clearAll = load("清除全部");
				else return clearAll;
			}
		}
		private Image clearAll;
	}

	/// <summary>
	/// 日志的图片类
	/// </summary>
	public class imgLog : imgs
	{
		public imgLog(string dir): base(dir) { }

		/// <summary>
		/// 日志
		/// </summary>
		public Image Log
		{
			get
			{
				if (log == null) return log = load("日志");
				else return log;
			}
		}
		private Image log;

		/// <summary>
		/// 采样
		/// </summary>
		public Image Sample
		{
			get
			{
				if (sample == null) return sample = load("采样");
				else return sample;
			}
		}
		private Image sample;

		/// <summary>
		/// 硬件
		/// </summary>
		public Image Hard
		{
			get
			{
				if (hard == null) return hard = load("硬件");
				else return hard;
			}
		}
		private Image hard;

		/// <summary>
		/// 仪器1
		/// </summary>
		public Image Instru1
		{
			get
			{
				if (instru1 == null) return instru1 = load("仪器1");
				else return instru1;
			}
		}
		private Image instru1;

		/// <summary>
		/// 仪器2
		/// </summary>
		public Image Instru2
		{
			get
			{
				if (instru2 == null) return instru2 = load("仪器2");
				else return instru2;
			}
		}
		private Image instru2;

		/// <summary>
		/// 停止
		/// </summary>
		public Image Stop
		{
			get
			{
				if (stop == null) return stop = load("停止");
				else return stop;
			}
		}
		private Image stop;

		/// <summary>
		/// 查询
		/// </summary>
		public Image Query
		{
			get
			{
				if (query == null) return query = load("查询");
				else return query;
			}
		}
		private Image query;

		/// <summary>
		/// 谱图
		/// </summary>
		public Image Chrom
		{
			get
			{
				if (chrom == null) return chrom = load("谱图");
				else return chrom;
			}
		}
		private Image chrom;

		/// <summary>
		/// 报告
		/// </summary>
		public Image Report
		{
			get
			{
				if (report == null) return report = load("报告");
				else return report;
			}
		}
		private Image report;

		/// <summary>
		/// 仪器
		/// </summary>
		public Image Instru
		{
			get
			{
				// Instru is a separate file from Instru1 and Instru2 and has its own cache field.
				if (instru == null) return instru = load("仪器");
				else return instru;
			}
		}
		private Image instru;

		/// <summary>
		/// 报告0
		/// </summary>
		public Image Report0
		{
			get
			{
				if (report0 == null) return report0 = load("报告0");
				else return report0;
			}
		}
		private Image report0;
	}

	/// <summary>
	/// 用户的图片类
	/// </summary>
	public class imgUser : imgs
	{
		public imgUser(string dir): base(dir) { }

		/// <summary>
		/// 管理员
		/// </summary>
		public Image Admin
		{
			get
			{
				if (admin == null) return admin = load("管理员");
				else return admin;
			}
		}
		private Image admin;

		/// <summary>
		/// 副管
		/// </summary>
		public Image Assist
		{
			get
			{
				if (assist == null) return assist = load("副管");
				else return assist;
			}
		}
		private Image assist;

		/// <summary>
		/// 用户
		/// </summary>
		public Image User
		{
			get
			{
				if (user == null) return user = load("用户");
				else return user;
			}
		}
		private Image user;

		/// <summary>
		/// 管理员2
		/// </summary>
		public Image Admin2
		{
			get
			{
				// Each base name and its counterpart ending in 2 are separate files with separate
				// caches.
				if (admin2 == null) return admin2 = load("管理员2");
				else return admin2;
			}
		}
		private Image admin2;

		/// <summary>
		/// 副管2
		/// </summary>
		public Image Assist2
		{
			get
			{
				if (assist2 == null) return assist2 = load("副管2");
				else return assist2;
			}
		}
		private Image assist2;

		/// <summary>
		/// 用户2
		/// </summary>
		public Image User2
		{
			get
			{
				if (user2 == null) return user2 = load("用户2");
				else return user2;
			}
		}
		private Image user2;

		/// <summary>
		/// 访客
		/// </summary>
		public Image Guest
		{
			get
			{
				if (guest == null) return guest = load("访客");
				else return guest;
			}
		}
		private Image guest;

		/// <summary>
		/// 访客2
		/// </summary>
		public Image Guest2
		{
			get
			{
				if (guest2 == null) return guest2 = load("访客2");
				else return guest2;
			}
		}
		/// <summary>
		/// Like every cache field here, it is written only by its property getter and never
		/// cleared, so a loaded image stays for the rest of the program.
		/// </summary>
		private Image guest2;
	}
}
