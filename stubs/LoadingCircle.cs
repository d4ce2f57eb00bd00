// Stand-in for MRG.Controls.UI.LoadingCircle, the busy sign that SaveData and Office365 show
// while they work; the control is not served here. While Active it turns NumberSpoke spokes, one
// step every RotationSpeed ms, the leading spoke in Color and the ones behind it fading.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MRG.Controls.UI
{
    public class LoadingCircle : Control
    {
        public enum StylePresets { MacOSX }

        private readonly Timer timer = new Timer();
        private StylePresets stylePreset;
        private int position;

        public LoadingCircle()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            timer.Tick += delegate
            {
                position = (position + 1) % NumberSpoke;
                Invalidate();
            };
            StylePreset = StylePresets.MacOSX;
            Color = Color.DarkGray;
        }

        public Color Color { get; set; }

        public int NumberSpoke { get; set; }

        public int InnerCircleRadius { get; set; }

        public int OuterCircleRadius { get; set; }

        public int SpokeThickness { get; set; }

        public int RotationSpeed
        {
            get { return timer.Interval; }
            set { timer.Interval = value; }
        }

        public bool Active
        {
            get { return timer.Enabled; }
            set
            {
                timer.Enabled = value;
                Invalidate();
            }
        }

        public StylePresets StylePreset
        {
            get { return stylePreset; }
            set
            {
                stylePreset = value;
                NumberSpoke = 12;
                SpokeThickness = 2;
                InnerCircleRadius = 5;
                OuterCircleRadius = 11;
                RotationSpeed = 80;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            PointF centre = new PointF(Width / 2f, Height / 2f);
            for (int spoke = 0; spoke < NumberSpoke; spoke++)
            {
                double angle = 2 * Math.PI * spoke / NumberSpoke;
                int behind = (position - spoke + NumberSpoke) % NumberSpoke;
                int alpha = Active ? 255 - 200 * behind / NumberSpoke : 40;
                using (Pen pen = new Pen(Color.FromArgb(alpha, Color), SpokeThickness) { StartCap = LineCap.Round, EndCap = LineCap.Round })
                {
                    e.Graphics.DrawLine(pen, centre.X + InnerCircleRadius * (float)Math.Cos(angle), centre.Y + InnerCircleRadius * (float)Math.Sin(angle),
                        centre.X + OuterCircleRadius * (float)Math.Cos(angle), centre.Y + OuterCircleRadius * (float)Math.Sin(angle));
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
