// Stand-in for the camera vendor's display control and graphics (Cognex.InSight.Controls.Display,
// Cognex.InSight.Graphic): a plain control that paints the current image of its camera with zoom,
// scale and orientation, the application graphics and, while editing, a region the mouse drags.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;
using Cognex.InSight.Graphic;

namespace Cognex.InSight
{
    public class CvsCheckBox
    {
        public bool Checked { get; set; }
    }

    public class CvsListBox
    {
        public int Value { get; set; }
    }
}

namespace Cognex.InSight.Graphic
{
    public struct CvsImageLocation
    {
        public CvsImageLocation(double row, double column)
        {
            Row = row;
            Column = column;
        }

        public double Row { get; }
        public double Column { get; }
    }

    public class CvsCellLocation
    {
        public static readonly CvsCellLocation Invalid = new CvsCellLocation();
    }

    public abstract class CvsGraphic
    {
        public Color Color { get; set; } = Color.Green;

        internal abstract void Draw(Graphics graphics);
    }

    public class CvsGraphicLine : CvsGraphic
    {
        private readonly CvsImageLocation start_;
        private readonly CvsImageLocation end_;

        public CvsGraphicLine(CvsCellLocation cell, CvsImageLocation start, CvsImageLocation end, string tip)
        {
            start_ = start;
            end_ = end;
        }

        internal override void Draw(Graphics graphics)
        {
            using (var pen = new Pen(Color, 0))
                graphics.DrawLine(pen, (float)start_.Column, (float)start_.Row, (float)end_.Column, (float)end_.Row);
        }
    }
}

namespace Cognex.InSight.Controls.Display
{
    /// <summary>EditingGraphics, TemporaryResult and EditMode name the one editing state.</summary>
    public enum CvsDisplayState
    {
        Normal = 0,
        EditingGraphics = 1,
        TemporaryResult = EditingGraphics,
        EditMode = EditingGraphics
    }

    public enum CvsDisplayZoom
    {
        FitWithMagnify,
        UserChoice
    }

    public enum CvsImageOrientation
    {
        Normal,
        Rotate90,
        Rotate180,
        Rotate270
    }

    public class CvsDisplayStateChangedEventArgs : EventArgs
    {
    }

    public class CvsEditEventArgs : EventArgs
    {
        public CvsEditEventArgs(bool accept)
        {
            Accept = accept;
        }

        public bool Accept { get; }
    }

    public delegate void CvsDisplayStateChangedEventHandler(object sender, CvsDisplayStateChangedEventArgs e);
    public delegate void CvsEditEventHandler(object sender, CvsEditEventArgs e);

    /// <summary>Hooks a control's event (e.g. a button's Click) to accepting or cancelling an edit.</summary>
    public class CvsEditAction
    {
        private readonly Action action_;
        private readonly Dictionary<Tuple<object, string>, EventHandler> bound_ = new Dictionary<Tuple<object, string>, EventHandler>();

        internal CvsEditAction(Action action)
        {
            action_ = action;
        }

        public void Bind(object target, string property, string eventName)
        {
            EventHandler handler = (s, e) => action_();
            target.GetType().GetEvent(eventName).AddEventHandler(target, handler);
            bound_[Tuple.Create(target, eventName)] = handler;
        }

        public void Unbind(object target, string property, string eventName)
        {
            var key = Tuple.Create(target, eventName);
            if (bound_.TryGetValue(key, out EventHandler handler))
            {
                target.GetType().GetEvent(eventName).RemoveEventHandler(target, handler);
                bound_.Remove(key);
            }
        }
    }

    public class CvsEdit
    {
        internal CvsEdit(CvsInSightDisplay display)
        {
            AcceptChanges = new CvsEditAction(() => display.EndEdit(true));
            CancelChanges = new CvsEditAction(() => display.EndEdit(false));
        }

        public CvsEditAction AcceptChanges { get; }
        public CvsEditAction CancelChanges { get; }
    }

    public class CvsInSightDisplay : UserControl
    {
        public enum TextScaleModeType
        {
            FontScaled,
            Fixed
        }

        private CvsInSight inSight_;
        private CvsGraphic[] graphics_;
        private CvsDisplayZoom zoomMode_ = CvsDisplayZoom.FitWithMagnify;
        private double scale_ = 1.0;
        private CvsImageOrientation orientation_;
        private bool showGraphics_ = true;
        private Rectangle editRegion_;
        private Action<Rectangle> editAccepted_;
        private Point? dragFrom_;

        public CvsInSightDisplay()
        {
            Edit = new CvsEdit(this);
            DoubleBuffered = true;
            BackColor = Color.Black;
        }

        public event CvsDisplayStateChangedEventHandler StateChanged;
        public event CvsEditEventHandler EditGraphicsCompleted;
        public event EventHandler ResultsChanged;

        public TextScaleModeType DefaultTextScaleMode { get; set; }
        public CvsEdit Edit { get; }
        public CvsDisplayState State { get; private set; }
        public string StatusInformation { get; private set; } = "";

        public CvsInSight InSight
        {
            get { return inSight_; }
            set
            {
                if (inSight_ != null)
                    inSight_.ResultsChanged -= InSight_ResultsChanged;
                inSight_ = value;
                if (inSight_ != null)
                    inSight_.ResultsChanged += InSight_ResultsChanged;
                Invalidate();
            }
        }

        public bool ShowGraphics { get { return showGraphics_; } set { showGraphics_ = value; Invalidate(); } }
        public CvsDisplayZoom ImageZoomMode { get { return zoomMode_; } set { zoomMode_ = value; Invalidate(); } }
        public CvsImageOrientation ImageOrientation { get { return orientation_; } set { orientation_ = value; Invalidate(); } }

        /// <summary>While fitting, the scale is the one that fits the image into the control.</summary>
        public double ImageScale
        {
            get
            {
                var image = Image;
                if (zoomMode_ != CvsDisplayZoom.FitWithMagnify || image == null || ClientSize.Width == 0 || ClientSize.Height == 0)
                    return scale_;
                Size size = RotatedSize(image);
                return Math.Min((double)ClientSize.Width / size.Width, (double)ClientSize.Height / size.Height);
            }
            set { scale_ = value; Invalidate(); }
        }

        private Bitmap Image { get { return inSight_?.Device?.Image; } }

        public void DisplayApplicationGraphics(CvsGraphic[] graphics)
        {
            graphics_ = graphics;
            Invalidate();
        }

        public void Disconnect()
        {
            InSight = null;
        }

        public void SaveBitmap(string fileName)
        {
            using (var bitmap = new Bitmap(Math.Max(1, ClientSize.Width), Math.Max(1, ClientSize.Height)))
            {
                using (var graphics = Graphics.FromImage(bitmap))
                    Render(graphics);
                bitmap.Save(fileName, ImageFormat.Bmp);
            }
        }

        internal void BeginEdit(Rectangle region, Action<Rectangle> accepted)
        {
            editRegion_ = region;
            editAccepted_ = accepted;
            SetState(CvsDisplayState.EditingGraphics);
        }

        internal void EndEdit(bool accept)
        {
            if (State != CvsDisplayState.EditingGraphics)
                return;
            if (accept)
                editAccepted_(editRegion_);
            editAccepted_ = null;
            SetState(CvsDisplayState.Normal);
            EditGraphicsCompleted?.Invoke(this, new CvsEditEventArgs(accept));
        }

        private void SetState(CvsDisplayState state)
        {
            State = state;
            Invalidate();
            StateChanged?.Invoke(this, new CvsDisplayStateChangedEventArgs());
        }

        private void InSight_ResultsChanged(object sender, EventArgs e)
        {
            ResultsChanged?.Invoke(this, e);
            if (IsHandleCreated)
                BeginInvoke(new MethodInvoker(Invalidate));
        }

        private Size RotatedSize(Bitmap image)
        {
            bool turned = orientation_ == CvsImageOrientation.Rotate90 || orientation_ == CvsImageOrientation.Rotate270;
            return turned ? new Size(image.Height, image.Width) : image.Size;
        }

        /// <summary>Maps image coordinates (x = column, y = row) onto the control.</summary>
        private Matrix ImageToControl(Bitmap image)
        {
            float scale = (float)ImageScale;
            Size size = RotatedSize(image);
            var matrix = new Matrix();
            matrix.Scale(scale, scale);
            matrix.Translate(size.Width / 2f, size.Height / 2f);
            matrix.Rotate(-90 * (int)orientation_);
            matrix.Translate(-image.Width / 2f, -image.Height / 2f);
            return matrix;
        }

        private Point ControlToImage(Point point)
        {
            var image = Image;
            if (image == null)
                return point;
            using (var matrix = ImageToControl(image))
            {
                matrix.Invert();
                var points = new[] { new PointF(point.X, point.Y) };
                matrix.TransformPoints(points);
                return Point.Round(points[0]);
            }
        }

        private void Render(Graphics graphics)
        {
            graphics.Clear(BackColor);
            var image = Image;
            if (image == null)
                return;
            using (var matrix = ImageToControl(image))
            {
                graphics.Transform = matrix;
                lock (inSight_.Device)
                    graphics.DrawImage(image, 0, 0, image.Width, image.Height);
                if (showGraphics_ && graphics_ != null)
                    foreach (var graphic in graphics_)
                        graphic.Draw(graphics);
                if (State == CvsDisplayState.EditingGraphics)
                    using (var pen = new Pen(Color.Yellow, 0))
                        graphics.DrawRectangle(pen, editRegion_);
                graphics.ResetTransform();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Render(e.Graphics);
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Point point = ControlToImage(e.Location);
            if (State == CvsDisplayState.EditingGraphics && editRegion_.Contains(point))
                dragFrom_ = point;
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            Point point = ControlToImage(e.Location);
            var image = Image;
            if (image != null && point.X >= 0 && point.Y >= 0 && point.X < image.Width && point.Y < image.Height)
            {
                Color color;
                lock (inSight_.Device)
                    color = image.GetPixel(point.X, point.Y);
                StatusInformation = string.Format("X: {0} Y: {1} Value: {2}", point.X, point.Y, (color.R + color.G + color.B) / 3);
            }
            else
                StatusInformation = "";
            if (dragFrom_.HasValue)
            {
                editRegion_.Offset(point.X - dragFrom_.Value.X, point.Y - dragFrom_.Value.Y);
                dragFrom_ = point;
                Invalidate();
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            dragFrom_ = null;
            base.OnMouseUp(e);
        }
    }
}
