// Stands in for PopupNotifier of the NotificationWindow library, which no registry serves: a
// small borderless notice window at the bottom right of the screen, with the members that 002's
// IEModule sets and calls. It appears at once (AnimationDuration and Scroll are kept, not played).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace NotificationWindow
{
    /// <summary>
    /// A notice with a title, a text and an image. Popup shows it for Delay milliseconds; a click
    /// on it raises Click, a click on its close button hides it.
    /// </summary>
    public class PopupNotifier : Component
    {
        private const int TAMANO_BOTON = 16;
        private VentanaAviso ventana;
        private readonly Timer temporizador = new Timer();

        public event EventHandler Click;

        public PopupNotifier()
        {
            temporizador.Tick += (sender, e) => Hide();
        }

        public int AnimationDuration { get; set; }
        public Color BodyColor { get; set; }
        public Color BorderColor { get; set; }
        public Color ButtonBorderColor { get; set; }
        public Color ButtonHoverColor { get; set; }
        public Color ContentColor { get; set; }
        public Font ContentFont { get; set; }
        public Color ContentHoverColor { get; set; }
        public Padding ContentPadding { get; set; }
        public string ContentText { get; set; }
        public int Delay { get; set; }
        public int GradientPower { get; set; }
        public Color HeaderColor { get; set; }
        public int HeaderHeight { get; set; }
        public Image Image { get; set; }
        public Padding ImagePadding { get; set; }
        public ContextMenuStrip OptionsMenu { get; set; }
        public bool Scroll { get; set; }
        public bool ShowGrip { get; set; }
        public Size Size { get; set; }
        public Color TitleColor { get; set; }
        public Font TitleFont { get; set; }
        public Padding TitlePadding { get; set; }
        public string TitleText { get; set; }

        /// <summary>
        /// Shows the notice at the bottom right of the working area and starts its Delay.
        /// </summary>
        public void Popup()
        {
            if (ventana == null || ventana.IsDisposed)
                ventana = new VentanaAviso(this);
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            ventana.Size = Size;
            ventana.Location = new Point(area.Right - Size.Width - 10, area.Bottom - Size.Height - 10);
            ventana.ContextMenuStrip = OptionsMenu;
            ventana.Text = TitleText;
            ventana.Show();
            ventana.Invalidate();
            temporizador.Stop();
            temporizador.Interval = Math.Max(1, Delay);
            temporizador.Start();
        }

        public void Hide()
        {
            temporizador.Stop();
            if (ventana != null && !ventana.IsDisposed)
                ventana.Hide();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                temporizador.Dispose();
                if (ventana != null)
                    ventana.Dispose();
            }
            base.Dispose(disposing);
        }

        private class VentanaAviso : Form
        {
            private readonly PopupNotifier aviso;
            private bool sobreBoton;
            private bool sobreContenido;

            public VentanaAviso(PopupNotifier aviso)
            {
                this.aviso = aviso;
                FormBorderStyle = FormBorderStyle.None;
                StartPosition = FormStartPosition.Manual;
                ShowInTaskbar = false;
                TopMost = true;
                DoubleBuffered = true;
            }

            protected override bool ShowWithoutActivation
            {
                get { return true; }
            }

            private Rectangle Boton
            {
                get { return new Rectangle(ClientSize.Width - TAMANO_BOTON - 4, aviso.HeaderHeight + 4, TAMANO_BOTON, TAMANO_BOTON); }
            }

            private int IzquierdaTexto
            {
                get { return aviso.Image == null ? 0 : aviso.ImagePadding.Horizontal + aviso.Image.Width; }
            }

            private Rectangle Titulo
            {
                get
                {
                    Size tamano = TextRenderer.MeasureText(aviso.TitleText ?? string.Empty, aviso.TitleFont);
                    return new Rectangle(IzquierdaTexto + aviso.TitlePadding.Left, aviso.HeaderHeight + aviso.TitlePadding.Top,
                        Boton.Left - IzquierdaTexto - aviso.TitlePadding.Horizontal, tamano.Height);
                }
            }

            private Rectangle Contenido
            {
                get
                {
                    int arriba = Titulo.Bottom + aviso.TitlePadding.Bottom + aviso.ContentPadding.Top;
                    return new Rectangle(IzquierdaTexto + aviso.ContentPadding.Left, arriba,
                        ClientSize.Width - IzquierdaTexto - aviso.ContentPadding.Horizontal, ClientSize.Height - arriba - aviso.ContentPadding.Bottom);
                }
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                Graphics g = e.Graphics;
                Rectangle todo = ClientRectangle;
                float claridad = Math.Min(1f, aviso.GradientPower / 1000f);
                using (Brush cuerpo = new LinearGradientBrush(todo, ControlPaint.Light(aviso.BodyColor, claridad), aviso.BodyColor, LinearGradientMode.Vertical))
                    g.FillRectangle(cuerpo, todo);
                using (Brush cabecera = new SolidBrush(aviso.HeaderColor))
                    g.FillRectangle(cabecera, 0, 0, todo.Width, aviso.HeaderHeight);
                if (aviso.ShowGrip)
                    ControlPaint.DrawGrabHandle(g, new Rectangle(todo.Width / 2 - 8, 0, 16, Math.Max(4, aviso.HeaderHeight)), true, true);
                if (aviso.Image != null)
                    g.DrawImage(aviso.Image, aviso.ImagePadding.Left, aviso.HeaderHeight + aviso.ImagePadding.Top);
                TextRenderer.DrawText(g, aviso.TitleText, aviso.TitleFont, Titulo, aviso.TitleColor, TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
                TextRenderer.DrawText(g, aviso.ContentText, aviso.ContentFont, Contenido, sobreContenido ? aviso.ContentHoverColor : aviso.ContentColor,
                    TextFormatFlags.Left | TextFormatFlags.WordBreak);
                if (sobreBoton)
                    using (Brush fondo = new SolidBrush(aviso.ButtonHoverColor))
                        g.FillRectangle(fondo, Boton);
                using (Pen borde = new Pen(aviso.ButtonBorderColor))
                    g.DrawRectangle(borde, Boton);
                using (Pen aspa = new Pen(aviso.ContentColor, 2))
                {
                    Rectangle b = Rectangle.Inflate(Boton, -4, -4);
                    g.DrawLine(aspa, b.Left, b.Top, b.Right, b.Bottom);
                    g.DrawLine(aspa, b.Left, b.Bottom, b.Right, b.Top);
                }
                using (Pen borde = new Pen(aviso.BorderColor))
                    g.DrawRectangle(borde, 0, 0, todo.Width - 1, todo.Height - 1);
            }

            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);
                bool boton = Boton.Contains(e.Location);
                bool contenido = !boton && Contenido.Contains(e.Location);
                if (boton != sobreBoton || contenido != sobreContenido)
                {
                    sobreBoton = boton;
                    sobreContenido = contenido;
                    Cursor = contenido ? Cursors.Hand : Cursors.Default;
                    Invalidate();
                }
            }

            protected override void OnMouseLeave(EventArgs e)
            {
                base.OnMouseLeave(e);
                sobreBoton = sobreContenido = false;
                Invalidate();
            }

            protected override void OnMouseClick(MouseEventArgs e)
            {
                base.OnMouseClick(e);
                if (e.Button != MouseButtons.Left)
                    return;
                if (Boton.Contains(e.Location))
                    aviso.Hide();
                else if (aviso.Click != null)
                    aviso.Click(aviso, EventArgs.Empty);
            }
        }
    }
}
