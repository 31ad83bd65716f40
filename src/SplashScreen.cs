/*
 * A small form that draws a message over a resource bitmap and, on request, a progress bar. The
 * message, bitmap and bar width are static, so all instances share them, and each constructor call
 * replaces the message. ShowProgress repaints first and then draws the bar straight onto the form.
 */
using System.Drawing;
using System.Windows.Forms;


namespace EVSAZO
{
    public class SplashScreen : System.Windows.Forms.Form
    {
        private static int barwidth = 122;
        /// <summary>
        /// Loaded on the first paint and then reused by every instance.
        /// </summary>
        private static Bitmap backgroundBmp = null;
        private static string _msg = string.Empty;
        /// <summary>
        /// Drawn after the message; no shown code assigns it.
        /// </summary>
        private static string _nkt = string.Empty;
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 126);
            this.ControlBox = false;
            this.Name = "SplashScreen";
            this.Text = "İŞLEM YAPILIYOR";
            this.ResumeLayout(false);
        }

        public SplashScreen(string msg)
        {
            this.InitializeComponent();

            _msg = msg;
        }
        /// <summary>
        /// Draws the bitmap at the origin, then the message in red at (75, 75).
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Font _fontBig = new Font("Arial", 10f, FontStyle.Bold);
            if (backgroundBmp == null)
            {
                backgroundBmp = (Bitmap)Properties.Resources.ResourceManager.GetObject("AraYuz");
            }

            e.Graphics.DrawImage(backgroundBmp, 0, 0);

            e.Graphics.DrawString(_msg + _nkt, _fontBig, new SolidBrush(Color.Red), 75, 75);
        }
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // avoid the splash flash
        }
        /// <summary>
        /// Update and Refresh finish the pending repaint first, so it cannot wipe the bar. The bar
        /// is not part of OnPaint, so any later repaint removes it. Integer math: 50 percent fills
        /// 122 * 50 / 100 = 61 px.
        /// </summary>
        public void ShowProgress(int percentage, string msg)
        {
            _msg = msg;
            this.Invalidate();
            this.Update();
            this.Refresh();

            Graphics g = this.CreateGraphics();
            g.DrawRectangle(new Pen(Color.Black), new Rectangle(65, 95, barwidth, 12));
            g.FillRectangle(new SolidBrush(Color.Black), new Rectangle(65, 95, barwidth * percentage / 100, 12));
        }
    }
}
