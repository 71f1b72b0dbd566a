/*
 * Shows a block of text in a framed panel with a small square close button drawn inside its right
 * edge, and lets the panel be dragged with the mouse. The constructors, and the Text and Font
 * setters, run CalcSizes, which widens the text area by the button size and positions the button
 * rectangle. The Text and Font setters then rebuild the cover. The cover has two nodes: node 0 is
 * the close square and node 1 is the whole area. Only node 1 moves the panel; a click on node 0 is
 * left for the owning form to handle. The colours and pen of the button are saved to the registry
 * or a binary stream next to the base TextM data, marked with a shared version number.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ComplexObjects
{
    using RegistryKey = Microsoft.Win32.RegistryKey;
    using RegistryValueKind = Microsoft.Win32.RegistryValueKind;

    using MoveGraphLibrary;

    public class ClosableInfo : TextM
    {
        public ClosableInfo(Form form, Point ptAnchor, string txt, Font fnt, Color clr, bool show_frame, bool show_background, Color back)
            : base(form, ptAnchor, txt, fnt, clr, show_frame, show_background, back)
        {
            // Sizes must be known before the cover is built, because DefineCover reads both
            // rcClose and Area.
            CalcSizes();
        }

        public ClosableInfo(Form form, Point ptAnchor, string txt, Font fnt, Color clr)
            : this(form, ptAnchor, txt, fnt, clr, true, true, SystemColors.Control)
        {
        }

        public ClosableInfo(Form form, Point ptAnchor, string txt, Font fnt)
            : this(form, ptAnchor, txt, fnt, form.ForeColor)
        {
        }

        public ClosableInfo(Form form, Point ptAnchor, string txt, Color clr)
            : this(form, ptAnchor, txt, form.Font, clr)
        {
        }


        public ClosableInfo(Form form, Point ptAnchor, string txt)
            : this(form, ptAnchor, txt, form.Font, form.ForeColor)
        {
        }


        public ClosableInfo(Form form, TextM textm)
            : this(form, textm.Location, textm.Text, textm.Font, textm.Color, textm.ShowFrame, textm.ShowBackground, textm.BackColor)
        {
            // The delegated constructor does not take visibility, so it is copied here to let a
            // restored panel keep its hidden state.
            this.Visible = textm.Visible;
        }


        public new bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;

                // Hiding the panel also closes any tuning form it opened, so that a dialog is not
                // left editing an invisible object.
                if (value == false)
                {
                    CloseTuningForm();
                }
            }
        }

        void CalcSizes()
        {
            base.CalcSizes(ParentForm, Text, Font);

            // The button side is the measured text height, but never less than 20 px. For example,
            // a measured height of 16 gives 20 and a height of 25 gives 25. That side is added to
            // nW, so the text keeps its room and the square sits wAdd / 3 in from the right edge
            // and hAdd / 2 down from the top.
            int hClose = Math.Max(Auxi_Geometry.RoundMeasureString(ParentForm, "Text", Font).Height, 20);
            nW += hClose;
            rcClose = new Rectangle(
                Area.Right - (hClose + wAdd / 3), Area.Top + hAdd / 2, hClose, hClose);
        }

        public new Point Location
        {
            get
            {
                return ptLT;
            }
            set
            {
                // The setter goes through Move so that ptLT and rcClose shift together; assigning
                // ptLT alone would leave the close square behind.
                Move(value.X - ptLT.X, value.Y - ptLT.Y);
            }
        }

        public new string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // A null or empty string is ignored, so the panel keeps its old text and sizes.
                if (!string.IsNullOrEmpty(value))
                {
                    base.Text = value;
                    CalcSizes();
                    DefineCover();
                }
            }
        }

        public new Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
                CalcSizes();
                DefineCover();
            }
        }


        public SolidBrush BrushClosing
        {
            get
            {
                return this.brushClose;
            }
            set
            {
                this.brushClose = value;
            }
        }

        public Pen PenCross
        {
            get
            {
                return this.m_penCross;
            }
            set
            {
                this.m_penCross = value;
            }
        }


        public void Draw(Graphics grfx)
        {
            if (this.Visible)
            {
                if (this.ShowBackground)
                {
                    using (SolidBrush brush = new SolidBrush(this.BackColor))
                    {
                        grfx.FillRectangle(brush, this.Area);
                    }
                }

                if (this.ShowFrame)
                {
                    ControlPaint.DrawBorder3D(grfx, this.Area, Border3DStyle.Sunken);
                }


                // The text is offset by the same wAdd / 3 and hAdd / 2 margins that CalcSizes uses
                // for the close square.
                Auxi_Drawing.DrawText(grfx, Text, Font, 0, Color,
                    new Point(Location.X + wAdd / 3, Location.Y + hAdd / 2), TextBasis.NW);


                grfx.FillRectangle(brushClose, rcClose);
                Point ptClose = Auxi_Geometry.Middle(rcClose);
                int xC = ptClose.X;
                int yC = ptClose.Y;
                // The cross half-span is a third of the square minus one pixel. For a 20 px
                // square, r = 5, so each diagonal runs 10 px through the centre.
                int r = rcClose.Width / 3 - 1;
                grfx.DrawLine(m_penCross, xC - r, yC - r, xC + r, yC + r);
                grfx.DrawLine(m_penCross, xC - r, yC + r, xC + r, yC - r);
            }
        }

        /// <summary>
        /// Node 0 is listed first, so the close square is checked ahead of the area node that
        /// covers the same pixels. Node 0 gets a hand cursor.
        /// </summary>
        public override void DefineCover()
        {
            CoverNode[] cns =
                new CoverNode[]
                    {
                       new CoverNode(0, rcClose, Behaviour.Assigned, Cursors.Hand),
                       new CoverNode(1, Area)
                    };
            this.cover = new Cover(cns);
        }

        /// <summary>
        /// Both the anchor point and the close rectangle are shifted here, because rcClose is not
        /// recalculated from ptLT while the panel moves.
        /// </summary>
        public override void Move(int dx, int dy)
        {
            ptLT += new Size(dx, dy);
            rcClose.X += dx;
            rcClose.Y += dy;
        }


        public override bool MoveNode(int i, int dx, int dy, Point ptMouse, MouseButtons catcher)
        {
            bool bMoved = false;
            if (catcher == MouseButtons.Left)
            {
                // Only a left-button drag on node 1 moves the panel. Node 0 and the other buttons
                // report no movement.
                if (i == 1)
                {
                    Move(dx, dy);
                    bMoved = true;
                }
            }
            return bMoved;
        }


        public void ParametersDialog(Form formOwner, Delegate_NoParams moverRenew, EventHandler onChanged, string strTitle, Point ptScreen)
        {
            // Opening is skipped while ParamsForm holds a form; formParams is only assigned
            // through the ParamsForm setter.
            if (this.ParamsForm == null)
            {
                if (string.IsNullOrEmpty(strTitle))
                {
                    strTitle = "Information area";
                }
                Form_Tuning_ClosableInfo formParams = new Form_Tuning_ClosableInfo(this, strTitle, moverRenew, ptScreen);

                formParams.Owner = formOwner;

                if (onChanged != null)
                {
                    formParams.Changed += new EventHandler(onChanged);
                }

                formParams.Show();
            }
        }


        public Form_Tuning_ClosableInfo ParamsForm
        {
            get
            {
                return this.formParams;
            }
            set
            {
                this.formParams = value;
            }
        }

        public void CloseTuningForm()
        {
            if (formParams != null)
            {
                // Only Close is called here; formParams itself is not reset to null.
                formParams.Close();
            }
        }


        public void IntoRegistry(RegistryKey regkey, string name)
        {
            try
            {
                base.IntoRegistry(regkey, name);
                // The values are stored as ten strings in a fixed order: version, then the A, R, G
                // and B of the close brush, then the A, R, G and B of the cross pen, then the pen
                // width. FromRegistry reads them back by these indices. Any exception while
                // writing is swallowed.
                regkey.SetValue(name + "_Closing",
                    new string[]
                    {
                      m_version.ToString(),
                      brushClose.Color.A.ToString(),
                      brushClose.Color.R.ToString(),
                      brushClose.Color.G.ToString(),
                      brushClose.Color.B.ToString(),
                      m_penCross.Color.A.ToString(),
                      m_penCross.Color.R.ToString(),
                      m_penCross.Color.G.ToString(),
                      m_penCross.Color.B.ToString(),
                      m_penCross.Width.ToString()
                   },
                   RegistryValueKind.MultiString);
            }
            catch
            {
            }
        }

        public static ClosableInfo FromRegistry(Form form, RegistryKey regkey, string name)
        {
            TextM textm = TextM.FromRegistry(form, regkey, name);
            string[] ard = (string[])regkey.GetValue(name + "_Closing");

            if ((textm != null) && (ard != null))
            {
                // Both the base TextM value and the "_Closing" value must exist, and the stored
                // version must equal m_version exactly; otherwise the method returns null.
                if ((ard.Length >= 10) && (Convert.ToInt32(ard[0]) == m_version))
                {
                    ClosableInfo cInfo = new ClosableInfo(form, textm);
                    if (cInfo != null)
                    {
                        // Indices 1–4 hold the brush colour and 5–8 hold the pen colour, with the
                        // pen width at index 9, matching the order written by IntoRegistry.
                        cInfo.BrushClosing = new SolidBrush(Auxi_Convert.ToColor(ard, 1));
                        cInfo.PenCross = new Pen(Auxi_Convert.ToColor(ard, 5), Convert.ToSingle(ard[9]));
                    }
                    return cInfo;
                }
            }
            return null;
        }

        public void IntoFile(System.IO.BinaryWriter bw)
        {
            // The version is written before the base data, so FromFile can reject a stream after
            // reading just one Int32.
            bw.Write(m_version);
            base.IntoFile(bw);

            Auxi_IO.Write_Color(bw, brushClose.Color);
            Auxi_IO.Write_Pen(bw, m_penCross);
        }

        public static ClosableInfo FromFile(Form form, System.IO.BinaryReader br)
        {
            int nVersion = br.ReadInt32();
            // On a version mismatch only the version integer has been read from the stream, and
            // null is returned.
            if (nVersion == m_version)
            {
                TextM textm = TextM.FromFile(form, br);
                if (textm != null)
                {
                    ClosableInfo info = new ClosableInfo(form, textm);
                    if (info != null)
                    {
                        // The reads follow the write order in IntoFile: base TextM data, then the
                        // brush colour, then the cross pen.
                        SolidBrush br_clr = new SolidBrush(Auxi_IO.Read_Color(br));
                        if (br_clr != null)
                        {
                            info.BrushClosing = br_clr;
                        }

                        Pen pen = Auxi_IO.Read_Pen(br);
                        if (pen != null)
                        {
                            info.PenCross = pen;
                        }
                    }
                    return info;
                }
            }
            return null;
        }

        private Rectangle rcClose;
        /// <summary>
        /// Default look of the close button: an OrangeRed square with a white cross 3 px wide.
        /// </summary>
        private SolidBrush brushClose = new SolidBrush(Color.OrangeRed);
        private Pen m_penCross = new Pen(Color.White, 3);

        private Form_Tuning_ClosableInfo formParams = null;

        /// <summary>
        /// One version number marks both the registry and the binary formats. Changing it makes
        /// data saved earlier unreadable to FromRegistry and FromFile.
        /// </summary>
        private const int m_version = 618;
    }
}
