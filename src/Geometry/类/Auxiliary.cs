/*
 * Static helpers for the module's forms: message boxes and modal dialogs, conversion between
 * HALCON single-channel byte images and 24-bit Bitmaps, elapsed-time strings, thread-aware control
 * text updates and hiding tab headers. Both image conversions copy row by row through managed
 * buffers, because Bitmap rows are padded to Stride while the HALCON buffer holds width bytes per
 * row back to back.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using HalconDotNet;

namespace Geometry.类
{
    /// <summary>
    /// 辅助方法
    /// </summary>
    public static class Auxiliary
    {
        /// <summary>
        /// 提示信息，question 为 true 时带确定/取消
        /// </summary>
        public static DialogResult PromptMessage(string text, bool question = true)
        {
            // The dialog's title is fixed. The return value is the button pressed, OK or Cancel
            // when question is true, otherwise OK only.
            return MessageBox.Show(text, "提示", question ? MessageBoxButtons.OKCancel : MessageBoxButtons.OK);
        }

        /// <summary>
        /// 模态显示窗口
        /// </summary>
        public static DialogResult ShowWindow(Form owner, Form f)
        {
            // Forwards unchanged to ShowDialogWindow.
            return ShowDialogWindow(owner, f);
        }

        public static DialogResult ShowDialogWindow(Form owner, Form f)
        {
            // 宿主常以未显示的实例调用（SetModelCenter），此时居中于屏幕
            f.StartPosition = owner != null && owner.Visible ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
            // ShowDialog blocks the caller until f closes and returns the form's DialogResult.
            return f.ShowDialog(owner);
        }

        /// <summary>
        /// halcon 灰度图转 Bitmap
        /// </summary>
        public static Bitmap HObject2Bitmap(HObject image)
        {
            // The pointer is read as one byte per pixel, width bytes per row and height rows back
            // to back.
            HOperatorSet.GetImagePointer1(image, out HTuple pointer, out HTuple type, out HTuple width, out HTuple height);
            int w = width.I, h = height.I;
            Bitmap bitmap = new Bitmap(w, h, PixelFormat.Format24bppRgb);
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            // row receives one HALCON row of w bytes. line is one Bitmap row of Stride bytes,
            // which is at least 3·w; for example w = 10 gives 30 pixel bytes in a 32-byte stride.
            byte[] row = new byte[w];
            byte[] line = new byte[data.Stride];
            for (int y = 0; y < h; y++)
            {
                Marshal.Copy(new IntPtr(pointer.L + (long)y * w), row, 0, w);
                for (int x = 0; x < w; x++)
                {
                    // The gray value is written to all three channels, so each pixel remains gray.
                    line[3 * x] = line[3 * x + 1] = line[3 * x + 2] = row[x];
                }
                // The full stride is copied, so any padding bytes are written as zero.
                Marshal.Copy(line, 0, new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), data.Stride);
            }
            bitmap.UnlockBits(data);
            return bitmap;
        }

        /// <summary>
        /// Bitmap 转 halcon 8位灰度图
        /// </summary>
        public static void Bitmap2HObjectBpp8(Bitmap bitmap, out HObject image)
        {
            int w = bitmap.Width, h = bitmap.Height;
            // LockBits with Format24bppRgb delivers rows as three bytes per pixel in B, G, R
            // order, whatever the bitmap's own format.
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            byte[] line = new byte[data.Stride];
            // Unmanaged buffer of w·h packed bytes in the layout GenImage1 reads; the finally
            // block frees it.
            IntPtr gray = Marshal.AllocHGlobal(w * h);
            try
            {
                byte[] row = new byte[w];
                for (int y = 0; y < h; y++)
                {
                    Marshal.Copy(new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), line, 0, data.Stride);
                    for (int x = 0; x < w; x++)
                    {
                        // Weighted luma with weights 114 for B, 587 for G and 299 for R over 1000,
                        // using integer division. Pure red gives 255·299/1000 = 76. White gives
                        // 255, so the result always fits a byte.
                        row[x] = (byte)((line[3 * x] * 114 + line[3 * x + 1] * 587 + line[3 * x + 2] * 299) / 1000);
                    }
                    Marshal.Copy(row, 0, new IntPtr(gray.ToInt64() + (long)y * w), w);
                }
                HOperatorSet.GenImage1(out image, "byte", w, h, gray);
            }
            finally
            {
                // The finally block unlocks the bitmap and frees the buffer even when GenImage1
                // throws.
                bitmap.UnlockBits(data);
                Marshal.FreeHGlobal(gray);
            }
        }

        /// <summary>
        /// Returns local time, meant as the start argument to ComputingTime.
        /// </summary>
        public static DateTime GetStartTime()
        {
            return DateTime.Now;
        }

        /// <summary>
        /// 计算耗时（毫秒）
        /// </summary>
        public static string ComputingTime(DateTime start, DateTime? end = null)
        {
            // When end is omitted the current time is used. 12.34 ms becomes "12.3ms", formatted
            // in the current culture, so the decimal separator may be a comma.
            return ((end ?? DateTime.Now) - start).TotalMilliseconds.ToString("0.0") + "ms";
        }

        /// <summary>
        /// 跨线程修改控件文本
        /// </summary>
        public static void ControlTextChange(Control control, string text)
        {
            // Invoke blocks the calling thread until the UI thread has set the text.
            if (control.InvokeRequired)
            {
                control.Invoke(new Action(() => control.Text = text));
            }
            else
            {
                control.Text = text;
            }
        }

        /// <summary>
        /// 隐藏选项卡标签
        /// </summary>
        public static void HideTabControlTab(TabControl tabControl)
        {
            // Fixed size mode makes ItemSize apply to every tab, and a 0×1 size with flat buttons
            // collapses the header strip.
            tabControl.Appearance = TabAppearance.FlatButtons;
            tabControl.ItemSize = new Size(0, 1);
            tabControl.SizeMode = TabSizeMode.Fixed;
        }
    }
}
