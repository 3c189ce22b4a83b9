// Stand-in for the DSkin skin library, which no registry here serves: only the members that
// LilyLaunch sets, doing the plain work of a skinned form.
using System.Drawing;
using System.Windows.Forms;

namespace DSkin.Common
{
    public enum RoundStyle
    {
        None
    }
}

namespace DSkin.Controls
{
    public class DSkinLabel : Label
    {
    }
}

namespace DSkin.Forms
{
    public class DSkinForm : Form
    {
        private int captionHeight;

        public DSkinForm()
        {
            FormBorderStyle = FormBorderStyle.None;
        }

        public bool ActiveFocus { get; set; }
        public Color BorderColor { get; set; }
        public bool CanResize { get; set; }
        public Color CaptionColor { get; set; }
        public Font CaptionFont { get; set; }
        public Point CaptionOffset { get; set; }
        public bool DoubleClickMaximized { get; set; }
        public bool DragChangeBackImage { get; set; }
        public bool DrawIcon { get; set; }
        public bool EnableAnimation { get; set; }
        public int Radius { get; set; }
        public Common.RoundStyle RoundStyle { get; set; }
        public bool ShowSystemButtons { get; set; }

        public int CaptionHeight
        {
            get
            {
                return captionHeight;
            }
            set
            {
                captionHeight = value;
                Padding = new Padding(4, value + 4, 4, 4);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var brush = new SolidBrush(CaptionColor))
            using (var pen = new Pen(BorderColor))
            {
                e.Graphics.DrawString(Text, CaptionFont, brush, CaptionOffset);
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }
        }
    }
}
