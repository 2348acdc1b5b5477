/*
 * Draws a two-state switch with GDI+ and flips it on each click. A click goes through OnClick,
 * which sets IsOn (and so repaints), lets the base raise Click, then raises SliderValueChanged.
 * OnPaint reads the colours and texts afresh on every paint, and their setters do not invalidate,
 * so changing them shows only at the next repaint.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BeltaFen.Desktop.Components
{
    /// <summary>
    /// An on/off switch: a rounded track with a knob on the left (off) or right (on).
    /// </summary>
    class ToggleButton : Control
    {
        public delegate void SliderChangedEventHandler(object sender, System.EventArgs e);

        /// <summary>
        /// Raised when a click flips the switch. Setting IsOn from code does not raise it.
        /// </summary>
        public event SliderChangedEventHandler SliderValueChanged;

        private bool isOn;

        public ToggleButton()
        {
            // Double-buffered user painting avoids flicker, and ResizeRedraw repaints the whole
            // control at its new size, not just the newly exposed strip.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public bool IsOn
        {
            get { return isOn; }
            set
            {
                isOn = value;
                // The control repaints even when the value is unchanged.
                Invalidate();
            }
        }

        public Color BorderColor { get; set; }
        public Color OnColor { get; set; }
        public Color OffColor { get; set; }
        public string OnText { get; set; }
        public string OffText { get; set; }
        public bool TextEnabled { get; set; }

        protected override void OnClick(System.EventArgs e)
        {
            // The state flips first, so Click handlers and SliderValueChanged subscribers both see
            // the new IsOn.
            IsOn = !IsOn;
            base.OnClick(e);
            SliderValueChanged?.Invoke(this, System.EventArgs.Empty);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // One pixel is taken off each size so the 1-pixel border pen stays inside the client
            // area. A control 1 pixel tall or wide, or smaller, draws nothing.
            int height = Height - 1;
            int width = Width - 1;
            if (height <= 0 || width <= 0)
            {
                return;
            }
            // The radius is half the track height. For example, Height 25 gives height 24 and
            // radius 12.
            float radius = height / 2f;

            CustomRectangle track = new CustomRectangle(width, height, radius);
            using (Brush trackBrush = new SolidBrush(IsOn ? OnColor : OffColor))
            using (Pen borderPen = new Pen(BorderColor))
            {
                g.FillPath(trackBrush, track.Path);
                g.DrawPath(borderPen, track.Path);
            }

            // The knob is inset 2 px on every side. With Height 25 and Width 50, the knob is 20
            // px. When on, its x is 49 - 20 - 2 = 27; when off, its x is 2.
            int knobSize = height - 4;
            int knobX = IsOn ? width - knobSize - 2 : 2;
            Rectangle knob = new Rectangle(knobX, 2, knobSize, knobSize);
            using (Brush knobBrush = new SolidBrush(Color.White))
            using (Pen borderPen = new Pen(BorderColor))
            {
                g.FillEllipse(knobBrush, knob);
                g.DrawEllipse(borderPen, knob);
            }

            if (TextEnabled)
            {
                // The text sits in the part of the track the knob leaves free.
                Rectangle textArea = IsOn
                    ? new Rectangle(0, 0, width - knobSize - 2, height)
                    : new Rectangle(knobSize + 2, 0, width - knobSize - 2, height);
                // With width 49 and a 20 px knob, the text is centred in x 0–27 when on and in x
                // 22–49 when off. It uses the control's Font and ForeColor.
                TextRenderer.DrawText(g, IsOn ? OnText : OffText, Font, textArea, ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }
    }
}
