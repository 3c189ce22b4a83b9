namespace LilyLaunch
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.dSkinLabel1 = new DSkin.Controls.DSkinLabel();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // dSkinLabel1
            // 
            this.dSkinLabel1.AutoSize = false;
            this.dSkinLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dSkinLabel1.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.dSkinLabel1.ForeColor = System.Drawing.Color.Black;
            this.dSkinLabel1.Location = new System.Drawing.Point(4, 54);
            this.dSkinLabel1.Name = "dSkinLabel1";
            this.dSkinLabel1.Size = new System.Drawing.Size(322, 112);
            this.dSkinLabel1.TabIndex = 0;
            this.dSkinLabel1.Text = "正在加载预数据...请稍等...";
            this.dSkinLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // timer1
            // 
            this.timer1.Interval = 30000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // MainForm
            // 
            this.ActiveFocus = false;
            this.AllowDrop = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BorderColor = System.Drawing.Color.DarkGray;
            this.CanResize = false;
            this.CaptionColor = System.Drawing.Color.LightSlateGray;
            this.CaptionFont = new System.Drawing.Font("微软雅黑", 21F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.CaptionHeight = 50;
            this.CaptionOffset = new System.Drawing.Point(10, 10);
            this.CausesValidation = false;
            this.ClientSize = new System.Drawing.Size(330, 170);
            this.ControlBox = false;
            this.Controls.Add(this.dSkinLabel1);
            this.DoubleClickMaximized = false;
            this.DragChangeBackImage = false;
            this.DrawIcon = false;
            this.EnableAnimation = false;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(330, 170);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(330, 170);
            this.Name = "MainForm";
            this.Radius = 1;
            this.RoundStyle = DSkin.Common.RoundStyle.None;
            this.ShowInTaskbar = false;
            this.ShowSystemButtons = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = " Lily";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.LoadForm_Load);
            this.ResumeLayout(false);
        }

        private DSkin.Controls.DSkinLabel dSkinLabel1;
        private System.Windows.Forms.Timer timer1;
    }
}
