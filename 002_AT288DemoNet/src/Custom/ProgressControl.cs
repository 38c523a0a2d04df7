/*
 * Paints an animated image centered on a transparent control. Setting Image hands it to
 * ImageAnimator, whose frame callback invalidates the control. Each repaint advances to the
 * current frame, draws it over a bitmap filled with MaskColor, and paints that bitmap with
 * MaskColor keyed out. Disposing clears Image, which stops the animation.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

namespace AT288Demo.Net.Custom
{
    public class ProgressControl : Control
    {
        private Image m_Image;
        private Color m_MaskColor;
        private System.ComponentModel.IContainer components;

        public ProgressControl()
        {
            // This style must be on before BackColor is set to Transparent below, because WinForms
            // rejects a transparent back color on controls without it.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.DoubleBuffered = true;
            m_Image = null;
            m_MaskColor = Color.White;
            this.InitializeComponent();
            this.BackColor = Color.Transparent;
        }

        public Image Image
        {
            set
            {
                // The old image's animation stops, so its frame callback lets this control go.
                if (m_Image != null) ImageAnimator.StopAnimate(m_Image, OnFrameChanged);
                m_Image = value;

                if (m_Image != null)
                {
                    ImageAnimator.Animate(m_Image, OnFrameChanged);
                }
            }

            get
            {
                return m_Image;
            }
        }

        public Color MaskColor
        {
            set
            {
                m_MaskColor = value;
            }

            get
            {
                return m_MaskColor;
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            if (m_Image != null)
            {
                // Brings animated images to their current frame, so the draw below shows the frame
                // that caused this repaint.
                ImageAnimator.UpdateFrames();

                Bitmap bmp = new Bitmap(m_Image.Width, m_Image.Height);
                Graphics buffered = Graphics.FromImage(bmp);
                // Filling first turns the image's transparent pixels mask-colored, so the color
                // key drops them. With the default White, white pixels of the image vanish too.
                buffered.Clear(m_MaskColor);
                buffered.DrawImage(m_Image, new Point(0, 0));

                ImageAttributes imageAttributes = new ImageAttributes();
                // Integer centering: a 100x60 client and a 32x32 image give x = 50 - 16 = 34 and y
                // = 30 - 16 = 14. An image larger than the client gets negative offsets and is
                // clipped.
                int x = (ClientSize.Width / 2) - (m_Image.Width / 2);
                int y = (ClientSize.Height / 2) - (m_Image.Height / 2);

                imageAttributes.SetColorKey(m_MaskColor, m_MaskColor);

                pe.Graphics.DrawImage(
                            bmp,
                            new Rectangle(x, y, m_Image.Width, m_Image.Height),
                            0, 0, m_Image.Width, m_Image.Height,
                            GraphicsUnit.Pixel,
                            imageAttributes);

                imageAttributes.Dispose();
                buffered.Dispose();
                bmp.Dispose();
            }
        }

        private void OnFrameChanged(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing) this.Image = null;
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }
    }
}
