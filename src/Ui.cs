/*
 * Provides owner-drawn WinForms controls and a menu renderer that paint themselves using Theme
 * colours, Theme.S scaling and the Gfx rounded-shape helpers. They read these values on every
 * paint, so a theme change shows on the next repaint. HotkeyBox records a key combination as Win32
 * MOD_* bits plus a Keys code, the same pair that AppSettings.FormatHotkey renders as text.
 * Segmented picks one index among its Options, FluentButton and FluentCheck act as a button and a
 * checkbox, and SettingCard frames a title, a description and an optional glyph beside one hosted
 * control, which it keeps right-aligned. FluentMenuRenderer.Attach restyles a drop-down menu and,
 * each time the menu opens, asks the window manager for rounded corners and a border colour.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PressePapiersPlus
{
    /// <summary>Capture d'un raccourci clavier.</summary>
    internal class HotkeyBox : Control
    {
        /// <summary>
        /// Modifiers holds Win32 MOD_* bits and Key holds a Keys value; both at 0 means no
        /// shortcut.
        /// </summary>
        public uint Modifiers;
        public int Key;
        public event EventHandler HotkeyChanged;
        /// <summary>
        /// True while the box waits for a combination. It is set by gaining focus or by a click,
        /// and cleared by Escape, by a completed capture or by losing focus.
        /// </summary>
        private bool capturing;

        public HotkeyBox()
        {
            // Selectable and TabStop let the box take focus from the keyboard, which starts
            // capture through OnGotFocus.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable
                     | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            Size = new Size(Theme.S(200), Theme.S(32));
            Cursor = Cursors.Hand;
            TabStop = true;
        }

        /// <summary>
        /// Returning true for every key sends Tab, the arrows and Enter to OnKeyDown as well, so
        /// they reach capture instead of moving focus.
        /// </summary>
        protected override bool IsInputKey(Keys keyData) { return true; }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            capturing = true;
            Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            capturing = true;
            Invalidate();
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            capturing = false;
            Invalidate();
            base.OnLostFocus(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Every key press is consumed, even when not capturing, so no character input or
            // default key handling reaches the control.
            e.Handled = true;
            e.SuppressKeyPress = true;
            if (!capturing) return;

            Keys k = e.KeyCode;
            // Pressing a modifier on its own keeps capture going while it waits for the key that
            // completes the combination.
            if (k == Keys.ControlKey || k == Keys.ShiftKey || k == Keys.Menu || k == Keys.LWin || k == Keys.RWin)
                return; // attend la vraie touche

            // Escape ends capture and keeps the previous Modifiers and Key.
            if (k == Keys.Escape) { capturing = false; Invalidate(); return; }
            if ((k == Keys.Back || k == Keys.Delete) && e.Modifiers == Keys.None)
            { // retour/suppr seuls : raccourci effacé
                Modifiers = 0; Key = 0;
            }
            else
            {
                uint mods = 0;
                if (e.Control) mods |= 0x0002; // MOD_CONTROL
                if (e.Alt) mods |= 0x0001;     // MOD_ALT
                if (e.Shift) mods |= 0x0004;   // MOD_SHIFT
                // la touche Windows ne passe pas par e.* : on la lit directement
                if ((Native.GetAsyncKeyState((int)Keys.LWin) & 0x8000) != 0 || (Native.GetAsyncKeyState((int)Keys.RWin) & 0x8000) != 0)
                    mods |= 0x0008;            // MOD_WIN

                // F1 to F24 are the only keys accepted without a modifier.
                bool func = k >= Keys.F1 && k <= Keys.F24;
                if (mods == 0 && !func) return; // pas de raccourci « nu » sur une touche

                // For example, Ctrl+Shift+V leaves mods at 0x0002 | 0x0004 = 0x0006 and Key at
                // (int)Keys.V.
                Modifiers = mods;
                Key = (int)k;
            }
            // Capture stops once a value is accepted. Focus stays on the box, so starting a new
            // capture takes a click or leaving and re-entering the box.
            capturing = false;
            Invalidate();
            // Raised both for a new combination and for a clear, but never for Escape or a
            // rejected bare key.
            if (HotkeyChanged != null) HotkeyChanged(this, EventArgs.Empty);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            Gfx.Hq(g);
            // The half-pixel offset centres the 1 px outline on pixel rows and columns.
            RectangleF r = new RectangleF(0.5f, 0.5f, Width - 1.5f, Height - 1.5f);
            float rad = Theme.S(4f);
            Gfx.FillRound(g, Theme.InputBackground, r, rad);
            Gfx.DrawRound(g, Theme.Border, r, rad, 1f);
            // An accent underline near the bottom edge marks the capturing state.
            if (capturing)
                using (Pen pen = new Pen(Theme.Accent, Theme.S(2f)))
                    g.DrawLine(pen, rad, Height - Theme.S(1.5f), Width - rad, Height - Theme.S(1.5f));

            // While capturing, the prompt replaces the value; otherwise a Key of 0 shows the
            // translated "Aucun" from FormatHotkey.
            string text = capturing ? Localizer.Translate("Appuyez sur la combinaison…") : AppSettings.FormatHotkey(Modifiers, Key);
            using (Font fnt = Theme.UiFont(9.5f))
            using (SolidBrush txt = new SolidBrush(capturing ? Theme.TextSecondary : Theme.Text))
            using (StringFormat f = new StringFormat())
            {
                f.Alignment = StringAlignment.Center;
                f.LineAlignment = StringAlignment.Center;
                g.DrawString(text, fnt, txt, new RectangleF(0, 0, Width, Height), f);
            }
        }
    }

    /// <summary>Sélecteur segmenté type Fluent (contrôle propriétaire).</summary>
    internal class Segmented : Control
    {
        /// <summary>
        /// The options set both the segment count and the labels, and the segments share the width
        /// equally.
        /// </summary>
        public string[] Options = new string[0];
        private int selected;
        /// <summary>
        /// A value of -1 means the pointer is over no segment.
        /// </summary>
        private int hover = -1;
        public event EventHandler SelectedChanged;

        public Segmented()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint
                     | ControlStyles.OptimizedDoubleBuffer, true);
            Size = new Size(Theme.S(240), Theme.S(32));
            Cursor = Cursors.Hand;
        }

        /// <summary>
        /// The setter repaints and raises SelectedChanged only when the value actually changes, so
        /// clicking the current segment or assigning the same index does nothing.
        /// </summary>
        public int Selected
        {
            get { return selected; }
            set
            {
                if (selected == value) return;
                selected = value;
                Invalidate();
                if (SelectedChanged != null) SelectedChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Maps an x position to a segment by integer division: with Width 240 and three options, x
        /// = 100 gives 100 * 3 / 240 = 1. The result is clamped to the valid range, Math.Max(1,
        /// Width) avoids dividing by zero at width 0, and the method returns -1 when there are no
        /// options.
        /// </summary>
        private int IndexAt(Point p)
        {
            if (Options.Length == 0) return -1;
            int i = p.X * Options.Length / Math.Max(1, Width);
            return Math.Max(0, Math.Min(Options.Length - 1, i));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            int h = IndexAt(e.Location);
            // Repaints only when the hovered segment changes, not on every mouse move.
            if (h != hover) { hover = h; Invalidate(); }
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            hover = -1;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Selected = IndexAt(e.Location);
            base.OnMouseDown(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            Gfx.Hq(g);
            RectangleF r = new RectangleF(0.5f, 0.5f, Width - 1.5f, Height - 1.5f);
            float rad = Theme.S(4f);
            Gfx.FillRound(g, Theme.InputBackground, r, rad);
            Gfx.DrawRound(g, Theme.Border, r, rad, 1f);
            // With no options, only the empty frame is drawn.
            if (Options.Length == 0) return;
            float w = (float)Width / Options.Length;
            using (Font fnt = Theme.UiFont(9.5f))
            {
                for (int i = 0; i < Options.Length; i++)
                {
                    // Each segment is inset 3 px inside its slot, so the fills leave a margin
                    // within the outline.
                    RectangleF seg = new RectangleF(i * w + 3, 3, w - 6, Height - 7);
                    Color tc = Theme.Text;
                    // The selected fill takes precedence over hover, so hovering the selected
                    // segment changes nothing.
                    if (i == selected)
                    {
                        Gfx.FillRound(g, Theme.Accent, seg, rad);
                        tc = Theme.OnAccent;
                    }
                    else if (i == hover)
                        Gfx.FillRound(g, Theme.SurfaceHover, seg, rad);
                    using (SolidBrush txt = new SolidBrush(tc))
                    using (StringFormat f = new StringFormat())
                    {
                        f.Alignment = StringAlignment.Center;
                        f.LineAlignment = StringAlignment.Center;
                        g.DrawString(Options[i], fnt, txt, seg, f);
                    }
                }
            }
        }
    }

    /// <summary>Ligne de réglage style Fluent (titre, description, commande à droite).</summary>
    internal class SettingCard : Panel
    {
        public string Title = "";
        public string Description = "";
        public string Glyph = "";
        /// <summary>
        /// The optional hosted control drawn at the right; it may be null.
        /// </summary>
        private Control right;

        public SettingCard(string glyph, string title, string description, Control rightControl)
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint
                     | ControlStyles.OptimizedDoubleBuffer, true);
            Glyph = glyph; Title = title; Description = description;
            // Cards without a description are shorter, because only one line of text is drawn.
            Height = Theme.S(string.IsNullOrEmpty(description) ? 56 : 68);
            right = rightControl;
            if (right != null)
            {
                // The hosted control takes the card's surface colour, so its background blends
                // into the card fill.
                right.BackColor = Theme.Surface;
                Controls.Add(right);
            }
        }

        /// <summary>
        /// Runs on every layout pass, so the hosted control stays 16 px from the right edge and
        /// vertically centred when the card is resized.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (right != null)
                right.Location = new Point(Width - right.Width - Theme.S(16), (Height - right.Height) / 2);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Clearing with the page background first fills the corners that lie outside the
            // rounded card.
            g.Clear(Theme.Background);
            Gfx.Hq(g);
            RectangleF r = new RectangleF(0.5f, 0.5f, Width - 1.5f, Height - 1.5f);
            Gfx.FillRound(g, Theme.Surface, r, Theme.S(6f));
            Gfx.DrawRound(g, Theme.Border, r, Theme.S(6f), 1f);

            float x = Theme.S(16f);
            // A glyph takes a 20 px column and moves the start of the text 36 px further right.
            if (!string.IsNullOrEmpty(Glyph))
            {
                Gfx.DrawGlyph(g, Glyph, Theme.Text, new RectangleF(x, 0, Theme.S(20f), Height), 12f);
                x += Theme.S(36f);
            }
            // Text stops 12 px before the hosted control, or 16 px before the right edge when
            // there is none. Ellipsis trimming and NoWrap keep long text on one line.
            float rw = right != null ? right.Left - Theme.S(12) : Width - Theme.S(16);
            using (Font tf = Theme.UiFont(10f))
            using (Font sf = Theme.UiFont(8.5f))
            using (SolidBrush tb = new SolidBrush(Theme.Text))
            using (SolidBrush sb = new SolidBrush(Theme.TextSecondary))
            using (StringFormat f = new StringFormat())
            {
                f.LineAlignment = StringAlignment.Center;
                f.Trimming = StringTrimming.EllipsisCharacter;
                f.FormatFlags = StringFormatFlags.NoWrap;
                if (string.IsNullOrEmpty(Description))
                    g.DrawString(Title, tf, tb, new RectangleF(x, 0, rw - x, Height), f);
                else
                {
                    float th = tf.GetHeight(g), sh = sf.GetHeight(g);
                    // Centres the title and description as one block with a 2 px gap between them:
                    // the height left over after both line heights and the gap is split evenly
                    // above and below.
                    float top = (Height - th - sh - Theme.S(2f)) / 2f;
                    f.LineAlignment = StringAlignment.Near;
                    g.DrawString(Title, tf, tb, new RectangleF(x, top, rw - x, th + 2), f);
                    g.DrawString(Description, sf, sb, new RectangleF(x, top + th + Theme.S(2f), rw - x, sh + 2), f);
                }
            }
        }
    }

    /// <summary>Menu contextuel aux couleurs Fluent (Windows 11).</summary>
    internal class FluentMenuRenderer : ToolStripProfessionalRenderer
    {
        /// <summary>
        /// Colour table for the parts the base renderer still draws. The image margin gradient
        /// reuses the drop-down background, so no separate margin band appears.
        /// </summary>
        private class FluentColors : ProfessionalColorTable
        {
            public override Color ToolStripDropDownBackground
            {
                get { return Theme.Dark ? Color.FromArgb(44, 44, 44) : Color.FromArgb(249, 249, 249); }
            }
            public override Color ImageMarginGradientBegin { get { return ToolStripDropDownBackground; } }
            public override Color ImageMarginGradientMiddle { get { return ToolStripDropDownBackground; } }
            public override Color ImageMarginGradientEnd { get { return ToolStripDropDownBackground; } }
            public override Color MenuBorder { get { return Theme.Border; } }
            public override Color MenuItemBorder { get { return Color.Transparent; } }
            public override Color MenuItemSelected { get { return Theme.SurfaceHover; } }
        }

        /// <summary>
        /// RoundedEdges is turned off for the base renderer; the menu's corners come from the
        /// window-manager request made in Attach.
        /// </summary>
        public FluentMenuRenderer() : base(new FluentColors()) { RoundedEdges = false; }

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            // Uses the same colours as ToolStripDropDownBackground, so the cleared area matches
            // the colour table.
            e.Graphics.Clear(Theme.Dark ? Color.FromArgb(44, 44, 44) : Color.FromArgb(249, 249, 249));
        }
        /// <summary>
        /// Border and image-margin drawing are suppressed; the visible border is the one set
        /// through DWM in Attach.
        /// </summary>
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e) { }
        protected override void OnRenderImageMargin(ToolStripRenderEventArgs e) { }

        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            // Only a selected, enabled item gets a highlight; every other item keeps the cleared
            // background.
            if (!e.Item.Selected || !e.Item.Enabled) return;
            Graphics g = e.Graphics;
            Gfx.Hq(g);
            // The highlight is inset 4 px on each side and 1 px at top and bottom, so it sits as a
            // rounded shape inside the menu.
            RectangleF r = new RectangleF(Theme.S(4f), 1, e.Item.Width - Theme.S(8f), e.Item.Height - 2);
            Gfx.FillRound(g, Theme.Dark ? Color.FromArgb(56, 56, 56) : Color.FromArgb(235, 235, 235), r, Theme.S(4f));
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            // Disabled items use the tertiary text colour.
            e.TextColor = e.Item.Enabled ? Theme.Text : Theme.TextTertiary;
            base.OnRenderItemText(e);
        }

        protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
        {
            // Replaces the default separator with a full-width line across the item's vertical
            // middle.
            int y = e.Item.Height / 2;
            using (Pen pen = new Pen(Theme.Dark ? Color.FromArgb(64, 64, 64) : Color.FromArgb(222, 222, 222)))
                e.Graphics.DrawLine(pen, 0, y, e.Item.Width, y);
        }

        protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
        {
            e.ArrowColor = Theme.TextSecondary;
            base.OnRenderArrow(e);
        }

        protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs e)
        {
            Graphics g = e.Graphics;
            Gfx.Hq(g);
            Gfx.DrawGlyph(g, "\uE73E", Theme.Text, e.ImageRectangle, 9f);
        }

        /// <summary>Applique le style Fluent, les coins arrondis et la bordure Windows 11 au menu.</summary>
        public static void Attach(ToolStripDropDown menu)
        {
            menu.Renderer = new FluentMenuRenderer();
            // The padding adds space above the first item and below the last.
            menu.Padding = new Padding(0, Theme.S(4), 0, Theme.S(4));
            // Runs on every opening, so the corner and border requests follow the current
            // Theme.Dark.
            menu.Opened += delegate
            {
                Native.SetDwm(menu.Handle, 33 /*WINDOW_CORNER_PREFERENCE*/, 2 /*DWMWCP_ROUND*/);
                Color b = Theme.Dark ? Color.FromArgb(70, 70, 70) : Color.FromArgb(220, 220, 220);
                // The border colour is packed as 0x00BBGGRR, so (220, 220, 220) becomes 220 | 220
                // << 8 | 220 << 16.
                Native.SetDwm(menu.Handle, 34 /*BORDER_COLOR*/, b.R | (b.G << 8) | (b.B << 16));
            };
        }
    }

    /// <summary>Bouton Fluent arrondi ; Primary : fond de la couleur d'accent.</summary>
    internal class FluentButton : Control
    {
        public bool Primary;
        /// <summary>
        /// pressed is set only by a left-button press, and cleared on release or when the pointer
        /// leaves.
        /// </summary>
        private bool hover, pressed;

        public FluentButton()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable
                     | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            Size = new Size(Theme.S(120), Theme.S(34));
            Cursor = Cursors.Hand;
            TabStop = true;
        }

        /// <summary>Entrée et Espace arrivent à OnKeyDown au lieu de la navigation du dialogue.</summary>
        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Return || keyData == Keys.Space || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Enter or Space on the focused button acts as a click.
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Space)
            {
                e.Handled = true;
                // Calling OnClick raises Click, so keyboard activation reaches the same handlers
                // as a mouse click.
                OnClick(EventArgs.Empty);
            }
            base.OnKeyDown(e);
        }

        protected override void OnMouseEnter(EventArgs e) { hover = true; Invalidate(); base.OnMouseEnter(e); }
        /// <summary>
        /// Leaving also clears pressed, so dragging out of the button drops the pressed look.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e) { hover = pressed = false; Invalidate(); base.OnMouseLeave(e); }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            pressed = e.Button == MouseButtons.Left;
            // Clicking moves focus here, so Enter and Space then act on this button.
            Focus();
            Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e) { pressed = false; Invalidate(); base.OnMouseUp(e); }
        protected override void OnTextChanged(EventArgs e) { Invalidate(); base.OnTextChanged(e); }
        protected override void OnEnabledChanged(EventArgs e) { Invalidate(); base.OnEnabledChanged(e); }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            Gfx.Hq(g);
            RectangleF r = new RectangleF(0.5f, 0.5f, Width - 1.5f, Height - 1.5f);
            float rad = Theme.S(4f);
            Color tc;
            if (Primary)
            {
                // Hover and press lighten the accent by letting the background show through.
                int alpha = !Enabled ? 110 : pressed ? 200 : hover ? 230 : 255;
                Gfx.FillRound(g, Color.FromArgb(alpha, Theme.Accent), r, rad);
                tc = Theme.OnAccent;
            }
            else
            {
                // A non-primary button fills with the page background while pressed and with the
                // hover surface under the pointer.
                Gfx.FillRound(g, pressed ? Theme.Background : hover ? Theme.SurfaceHover : Theme.Surface, r, rad);
                Gfx.DrawRound(g, Theme.Border, r, rad, 1f);
                tc = Enabled ? Theme.Text : Theme.TextTertiary;
            }
            using (Font fnt = Theme.UiFont(9.5f))
            using (SolidBrush txt = new SolidBrush(tc))
            using (StringFormat f = new StringFormat())
            {
                f.Alignment = StringAlignment.Center;
                f.LineAlignment = StringAlignment.Center;
                g.DrawString(Text, fnt, txt, new RectangleF(0, 0, Width, Height), f);
            }
        }
    }

    /// <summary>Case à cocher Fluent (contrôle propriétaire).</summary>
    internal class FluentCheck : Control
    {
        private bool isChecked;
        private bool hover;

        public FluentCheck()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable
                     | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            Size = new Size(Theme.S(240), Theme.S(34));
            Cursor = Cursors.Hand;
            TabStop = true;
        }

        public bool Checked
        {
            get { return isChecked; }
            // The setter repaints on every assignment, even when the value does not change.
            set { isChecked = value; Invalidate(); }
        }

        /// <summary>
        /// The box takes focus and toggles before base.OnClick raises Click, so Click handlers see
        /// the new value.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            Focus();
            Checked = !Checked;
            base.OnClick(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Space toggles the box from the keyboard.
            if (e.KeyCode == Keys.Space) { Checked = !Checked; e.Handled = true; }
            base.OnKeyDown(e);
        }

        protected override void OnMouseEnter(EventArgs e) { hover = true; Invalidate(); base.OnMouseEnter(e); }
        protected override void OnMouseLeave(EventArgs e) { hover = false; Invalidate(); base.OnMouseLeave(e); }
        protected override void OnTextChanged(EventArgs e) { Invalidate(); base.OnTextChanged(e); }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            Gfx.Hq(g);
            // A 20 px box 2 px in from the left, centred vertically, with the text 12 px after it.
            float size = Theme.S(20f);
            RectangleF box = new RectangleF(Theme.S(2f) + 0.5f, (Height - size) / 2f + 0.5f, size - 1f, size - 1f);
            float rad = Theme.S(4f);
            // When checked, the box is filled with the accent colour and shows the glyph. When
            // unchecked, it is outlined and takes the hover surface under the pointer.
            if (isChecked)
            {
                Gfx.FillRound(g, Theme.Accent, box, rad);
                Gfx.DrawGlyph(g, "\uE73E", Theme.OnAccent, box, 9f);
            }
            else
            {
                Gfx.FillRound(g, hover ? Theme.SurfaceHover : Theme.InputBackground, box, rad);
                Gfx.DrawRound(g, Theme.TextSecondary, box, rad, 1f);
            }
            float x = Theme.S(34f);
            using (Font fnt = Theme.UiFont(9.5f))
            using (SolidBrush txt = new SolidBrush(Theme.Text))
            using (StringFormat f = new StringFormat())
            {
                f.LineAlignment = StringAlignment.Center;
                g.DrawString(Text, fnt, txt, new RectangleF(x, 0, Width - x, Height), f);
            }
        }
    }
}
