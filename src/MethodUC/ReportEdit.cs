/*
 * Holds the report-template part of an analysis method: an RptPage with the page layout, flags
 * that choose which result sections appear, three image sizes and a display choice for the
 * chromatogram. Identical, From, Changes, Read and Write each call the mPart base version first,
 * then handle Page, then the flat fields, always in the same order. Write stores a version number
 * of 0 and Read must take the fields back in exactly the order Write put them. Changes turns each
 * field into readable audit text through the private value formatters below.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using Common.UserMgr;

namespace Common.MethodUC
{
	/// <summary>
	/// 报告模版的编辑器的方法
	/// </summary>
	public class ReportEdit : mPart
	{
		/// <summary>
		/// 用户看到的方法部分的改变的集合,放在audit
		/// </summary>
		/// <param name="part">将要改到的方法部分</param>
		/// <returns></returns>
		public override List<AuditItem> Changes(mPart part)
		{
			// init_chg receives this list and the section label before any change call, so it has
			// to stay ahead of them.
			List<AuditItem> changes = base.Changes(part);
			// Callers must pass a ReportEdit; any other part type gives null here, and the reads
			// of other below depend on it.
			ReportEdit other = part as ReportEdit;
			init_chg(changes, Txts.ReportEdit.ReportEdit + ": ");
			// This object holds the current values and other holds the values being changed to;
			// every change call passes them in that order.
			RptPage page = other.Page;
			// A SizeStyle of -1 is replaced by RptPageUC.szDefault on both sides, so -1 is
			// compared and shown as the default paper size index, never as -1.
			change(Txts.ReportEdit.Page + ", " + Txts.ReportEdit.PgSize, Page.SizeStyle == -1 ? RptPageUC.szDefault : Page.SizeStyle, page.SizeStyle == -1 ? RptPageUC.szDefault : page.SizeStyle, new ValueHandler(this.SizeStyleValue));
			change(Txts.ReportEdit.Page + ", " + Txts.ReportEdit.Direct, Page.Landscape, page.Landscape, new ValueHandler(this.DirectValue));
			change(Txts.ReportEdit.Page + ", " + Txts.ReportEdit.Margin, Page.Margins, page.Margins, new ValueHandler(this.MarginValue));
			// Fonts and colours are passed as strings from FontStr and ColorStr, so they are
			// compared and shown as text and need no ValueHandler.
			change(Txts.ReportEdit.Page + ", " + Txts.ReportEdit.Title + Txts.ReportEdit.Font, FontStr(Page.TitleFont), FontStr(page.TitleFont));
			change(Txts.ReportEdit.Page + ", " + Txts.ReportEdit.Item + Txts.ReportEdit.Font, FontStr(Page.ItemFont), FontStr(page.ItemFont));
			change(Txts.ReportEdit.Page + ", " + Txts.ReportEdit.Value + Txts.ReportEdit.Font, FontStr(Page.ValueFont), FontStr(page.ValueFont));
			change(Txts.ReportEdit.Page + ", " + Txts.ReportEdit.Title + Txts.ReportEdit.Color, ColorStr(Page.TitleColor), ColorStr(page.TitleColor));
			change(Txts.ReportEdit.Page + ", " + Txts.ReportEdit.Item + Txts.ReportEdit.Color, ColorStr(Page.ItemColor), ColorStr(page.ItemColor));
			change(Txts.ReportEdit.Page + ", " + Txts.ReportEdit.Value + Txts.ReportEdit.Color, ColorStr(Page.ValueColor), ColorStr(page.ValueColor));
			// UseFooter and the footer text share one label; this entry records the on/off state
			// and the next one the text.
			change(Txts.ReportEdit.Page + ", " + Txts.ReportEdit.PageFooter, Page.UseFooter, page.UseFooter, new ValueHandler(this.BoolValue));
			change(Txts.ReportEdit.Page + ", " + Txts.ReportEdit.PageFooter, Page.Footer, page.Footer);
			change(Txts.ReportEdit.Page + ", " + Txts.ReportEdit.Pattern, Page.Pattern, page.Pattern);
			change(Txts.ReportEdit.Page + ", " + Txts.ReportEdit.SysInfo, Page.SysInfo, page.SysInfo);
			change(Txts.ExpInfo.ExpInfo, ExpInfo, other.ExpInfo, new ValueHandler(this.BoolValue));
			change(Txts.Common.InsConfig, InsConfig, other.InsConfig, new ValueHandler(this.BoolValue));
			// SizeFValue shows a size as "(width, height)"; the default SizeF(100f, 20f) reads
			// "(100, 20)".
			change(Txts.Common.InsConfig + ", " + Txts.ReportEdit.Image, IcImageSize, other.IcImageSize, new ValueHandler(this.SizeFValue));
			change(Txts.Common.Chromatograph + Txts.ReportEdit.Image, ShowChmImage, other.ShowChmImage, new ValueHandler(this.BoolValue));
			change(Txts.Common.Chromatograph + ", " + Txts.ReportEdit.Image, ChmImageSize, other.ChmImageSize, new ValueHandler(this.SizeFValue));
			// ImageDisLgValue turns ChmImageDisLg into text and accepts only 0, 1 or 2.
			change(Txts.Common.Chromatograph + ", " + Txts.ReportEdit.DisLogic, ChmImageDisLg, other.ChmImageDisLg, new ValueHandler(this.ImageDisLgValue));
			change(Txts.ReportEdit.Integral, Integral, other.Integral, new ValueHandler(this.BoolValue));
			change(Txts.Compounds.Compounds, Compounds, other.Compounds, new ValueHandler(this.BoolValue));
			change(Txts.Compounds.CalibFunc, ShowCalImage, other.ShowCalImage, new ValueHandler(this.BoolValue));
			change(Txts.Compounds.CalibLevel, CalibLevel, other.CalibLevel, new ValueHandler(this.BoolValue));
			change(Txts.Compounds.FuncAttrib, CalFucAttrib, other.CalFucAttrib, new ValueHandler(this.BoolValue));
			change(Txts.Compounds.CalibFunc + ", " + Txts.ReportEdit.Image, CalImageSize, other.CalImageSize, new ValueHandler(this.SizeFValue));
			change(Txts.Calculate.Calculate, Calculate, other.Calculate, new ValueHandler(this.BoolValue));
			change(Txts.ItgResult.Result, Result, other.Result, new ValueHandler(this.BoolValue));
			change(Txts.ReportEdit.Audit, Audit, other.Audit, new ValueHandler(this.BoolValue));
			return changes;
		}
		/// <summary>
		/// Maps a page size index to its name in RptPageUC.sizes; any index outside 0 to Count-1
		/// shows as "?" instead of throwing.
		/// </summary>
		private string SizeStyleValue(object value)
		{
			int i = (int)value;
			return 0 <= i && i < RptPageUC.sizes.Count ? RptPageUC.sizes[i].name : "?";
		}
		/// <summary>
		/// Landscape true reads as Horz, false as Vert.
		/// </summary>
		private string DirectValue(object value)
		{
			return ((bool)value) ? Txts.ReportEdit.Horz : Txts.ReportEdit.Vert;
		}
		/// <summary>
		/// Lists the margins in the order left, top, bottom, right, each as label: value.
		/// </summary>
		private string MarginValue(object value)
		{
			Margins margins = (Margins)value;
			return Txts.ReportEdit.Left + ": " + margins.Left + ", " +
				Txts.ReportEdit.Top + ": " + margins.Top + ", " +
				Txts.ReportEdit.Bottom + ": " + margins.Bottom + ", " +
				Txts.ReportEdit.Right + ": " + margins.Right;
		}
		private string SizeFValue(object value)
		{
			return "(" + ((SizeF)value).Width + ", " + ((SizeF)value).Height + ")";
		}
		private string ImageDisLgValue(object value)
		{
			switch ((int)value)
			{
				case 0:
					return Txts.ReportEdit.DisLg1st;
				case 1:
					return Txts.ReportEdit.Dislg2nd;
				case 2:
					return Txts.ReportEdit.DislgCur;
				default:
					// Any value other than 0, 1 or 2 throws, so a stored ChmImageDisLg outside
					// that range makes Changes fail.
					throw new Exception("ImageDisLgValue");
			}
		}

		/// <summary>
		/// 比较给定方法部分和自身同一部分是否完全相同
		/// </summary>
		/// <param name="part">方法部分</param>
		/// <returns></returns>
		public override bool Identical(mPart part)
		{
			// The base fields are checked first; the method returns false at the first field that
			// differs and true only when Page and every field below match. SizeF values compare by
			// width and height.
			if (!base.Identical(part))
				return false;
			ReportEdit other = part as ReportEdit;
			if (!Page.Identical(other.Page))
				return false;
			if (ExpInfo != other.ExpInfo)
				return false;
			if (InsConfig != other.InsConfig)
				return false;
			if (IcImageSize != other.IcImageSize)
				return false;
			if (ShowChmImage != other.ShowChmImage)
				return false;
			if (ChmImageSize != other.ChmImageSize)
				return false;
			if (ChmImageDisLg != other.ChmImageDisLg)
				return false;
			if (Integral != other.Integral)
				return false;
			if (Compounds != other.Compounds)
				return false;
			if (ShowCalImage != other.ShowCalImage)
				return false;
			if (CalibLevel != other.CalibLevel)
				return false;
			if (CalFucAttrib != other.CalFucAttrib)
				return false;
			if (CalImageSize != other.CalImageSize)
				return false;
			if (Calculate != other.Calculate)
				return false;
			if (Result != other.Result)
				return false;
			if (Audit != other.Audit)
				return false;
			return true;
		}

		/// <summary>
		/// 从给定的方法部分复制创建自身的同一部分
		/// </summary>
		/// <param name="part">方法部分</param>
		public override void From(mPart part)
		{
			// Page.From copies into the existing Page object instead of taking other's instance,
			// so this part keeps its own RptPage.
			base.From(part);
			ReportEdit other = part as ReportEdit;
			Page.From(other.Page);
			ExpInfo = other.ExpInfo;
			InsConfig = other.InsConfig;
			IcImageSize = other.IcImageSize;
			ShowChmImage = other.ShowChmImage;
			ChmImageSize = other.ChmImageSize;
			ChmImageDisLg = other.ChmImageDisLg;
			Integral = other.Integral;
			Compounds = other.Compounds;
			ShowCalImage = other.ShowCalImage;
			CalibLevel = other.CalibLevel;
			CalFucAttrib = other.CalFucAttrib;
			CalImageSize = other.CalImageSize;
			Calculate = other.Calculate;
			Result = other.Result;
			Audit = other.Audit;
		}

		/// <summary>
		/// 从二进制读入方法部分
		/// </summary>
		/// <param name="br"></param>
		public override void Read(BinaryReader br)
		{
			base.Read(br);
			// The version number that Write stores right after the base data. Only version 0 is
			// handled; for any other number nothing more is read and every field keeps its current
			// value.
			int ver = br.ReadInt32();
			switch (ver)
			{
				case 0:
					Page.Read(br);
					ExpInfo = br.ReadBoolean();
					InsConfig = br.ReadBoolean();
					// Each SizeF is stored as two floats, width first, then height.
					IcImageSize.Width = br.ReadSingle();
					IcImageSize.Height = br.ReadSingle();
					ShowChmImage = br.ReadBoolean();
					ChmImageSize.Width = br.ReadSingle();
					ChmImageSize.Height = br.ReadSingle();
					ChmImageDisLg = br.ReadInt32();
					Integral = br.ReadBoolean();
					Compounds = br.ReadBoolean();
					ShowCalImage = br.ReadBoolean();
					CalibLevel = br.ReadBoolean();
					CalFucAttrib = br.ReadBoolean();
					CalImageSize.Width = br.ReadSingle();
					CalImageSize.Height = br.ReadSingle();
					Calculate = br.ReadBoolean();
					Result = br.ReadBoolean();
					Audit = br.ReadBoolean();
					break;
			}
		}

		/// <summary>
		/// 向二进制写入方法部分
		/// </summary>
		/// <param name="bw"></param>
		public override void Write(BinaryWriter bw)
		{
			base.Write(bw);
			// The format version comes first; Read switches on it and knows only 0.
			bw.Write(0);
			// From here on the order must match case 0 in Read exactly, since the stream carries
			// no field names.
			Page.Write(bw);
			bw.Write(ExpInfo);
			bw.Write(InsConfig);
			bw.Write(IcImageSize.Width);
			bw.Write(IcImageSize.Height);
			bw.Write(ShowChmImage);
			bw.Write(ChmImageSize.Width);
			bw.Write(ChmImageSize.Height);
			bw.Write(ChmImageDisLg);
			bw.Write(Integral);
			bw.Write(Compounds);
			bw.Write(ShowCalImage);
			bw.Write(CalibLevel);
			bw.Write(CalFucAttrib);
			bw.Write(CalImageSize.Width);
			bw.Write(CalImageSize.Height);
			bw.Write(Calculate);
			bw.Write(Result);
			bw.Write(Audit);
		}

		/// <summary>
		/// 报告模版的页方法
		/// </summary>
		public RptPage Page = new RptPage();

		/// <summary>
		/// 是否有结果中实验信息节
		/// </summary>
		public bool ExpInfo = true;

		/// <summary>
		/// 是否有结果中仪器参数节
		/// </summary>
		public bool InsConfig = true;

		/// <summary>
		/// 仪器参数图大小
		/// </summary>
		public SizeF IcImageSize = new SizeF(100f, 20f);

		/// <summary>
		/// 是否有结果中色谱图节
		/// </summary>
		public bool ShowChmImage = true;

		/// <summary>
		/// 色谱图大小
		/// </summary>
		public SizeF ChmImageSize = new SizeF(100f, 20f);

		/// <summary>
		/// 标志如何画标识为显示于比例中的图
		/// 0: 第一次; 1: 第二次; 2:当前
		/// </summary>
		public int ChmImageDisLg = 0;

		/// <summary>
		/// 是否有结果中积分参数节
		/// </summary>
		public bool Integral = true;

		/// <summary>
		/// 是否有结果中化合物节
		/// </summary>
		public bool Compounds = true;

		/// <summary>
		/// 是否有结果中校正曲线图节
		/// </summary>
		public bool ShowCalImage = true;

		/// <summary>
		/// 是否有结果中校正点节
		/// </summary>
		public bool CalibLevel = true;

		/// <summary>
		/// 是否有结果中校正方程属性节
		/// </summary>
		public bool CalFucAttrib = true;

		/// <summary>
		/// 校正曲线图大小
		/// </summary>
		public SizeF CalImageSize = new SizeF(100f, 20f);

		/// <summary>
		/// 是否有结果中计算参数节
		/// </summary>
		public bool Calculate = true;

		/// <summary>
		/// 是否有结果中分析结果表节
		/// </summary>
		public bool Result = true;

		/// <summary>
		/// 是否有结果中审计日志节
		/// </summary>
		public bool Audit = false;
	}
}
