/*
 * Shows a window with a resizable, rotatable CircleCommented carrying two movable comments, a
 * ClosableInfo help panel and a help button. These objects are registered in a Mover, which
 * handles all catching, dragging and releasing. The mouse handlers start resizing or rotation on
 * press, update the comment texts while dragging, and on release either close the help panel or
 * pick a context menu. Any change to the visibility of the help panel or the comments must be
 * followed by RenewMover, which rebuilds the mover list. The window size, the button, the panel
 * and the circle are saved to the registry on closing and read back on load; if that fails,
 * DefaultView builds everything from scratch.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComplexObjects
{
    using Registry = Microsoft.Win32.Registry;
    using RegistryKey = Microsoft.Win32.RegistryKey;
    using RegistryValueKind = Microsoft.Win32.RegistryValueKind;

    using MoveGraphLibrary;

    public partial class Form_CircleWithComments : Form
    {
        /// <summary>
        /// Appended to a registry base path to form this window's own subkey.
        /// </summary>
        private const string strAddRegKey = "Form_CircleWithComments";
        private const string name = "Main";
        /// <summary>
        /// Stored as the first item of the "Main" value; RestoreFromRegistry accepts a stored
        /// version equal to or greater than this one.
        /// </summary>
        private const int m_version = 621;

        private string infotext =
            "Each comment can be moved and rotated individually." + "\n" +
            "Circle resizing does not change the relative positions of comments." + "\n" +
            "Circle rotation does not affect the comments." + "\n" +
            "To change parameters of comment or to hide it, call its menu." + "\n" +
            "Menu on the circle allows to hide and unveil all the comments.";

        public Form_CircleWithComments()
        {
            InitializeComponent();

            mover = new Mover(this);
        }

        private void OnLoad(object sender, EventArgs e)
        {
            RestoreFromRegistry();
            // bRestore is set only when all restored objects were created, so a partial restore
            // still ends with the default layout.
            if (!bRestore)
            {
                DefaultView();
            }

            // The help button is available only while the help panel is hidden, so the two never
            // offer the same help at once.
            if (info.Visible)
			{
                btnHelp.Enabled = false;
			}
            else
			{
                btnHelp.Enabled = true;
			}
            
            // The mover must be filled after the objects exist, whether they were restored or
            // built by default.
            RenewMover();
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            SaveIntoRegistry();
        }


        public void DefaultView()
        {
            Spaces spaces = new Spaces(this);

            this.ClientSize = new Size(620, 540);

            btnHelp.Location = new Point(spaces.FormSideSpace, spaces.FormTopSpace);
            this.scQuestion = new SolitaryControl(btnHelp);

            Font fntInList = new Font(Font.FontFamily, Font.SizeInPoints + 4, FontStyle.Bold);

            Point ptBasis = Auxi_Geometry.Middle(this.ClientRectangle);
            // The circle is centred in the client area with radius one third of the client height;
            // for the 620 x 540 size set above, that is 180. The eleven numbers and the two
            // colours are passed to the CircleCommented constructor.
            circle = new CircleCommented(this, mover, ptBasis, ClientSize.Height / 3,
                new double[] { 12, 6, 4, 1, 5, 7, 3, 6.5, 2.8, 10, 3.7 }, Color.Yellow, Color.Violet);
            circle.AddComment(150, 0.8, "coef", fntInList, 0, Color.Blue);
            circle.AddComment(20, 30, RadiusToString, fntInList, 0, Color.Green);
            // The placeholder "coef" is replaced here because CoefToString reads Comments[0],
            // which exists only after the first AddComment call.
            circle.Comments[0].Text = CoefToString;

            // The panel is first built at a temporary point, because its Width and Height are
            // known only after construction. Then it is moved to the bottom-right corner inside
            // the form margins.
            this.info = new ClosableInfo(this, new Point(210, this.ClientSize.Height - 100), infotext);
            this.info.Location = new Point(ClientSize.Width - (info.Width + spaces.FormSideSpace),
                ClientSize.Height - (info.Height + spaces.FormBtmSpace));
            this.info.BackColor = Color.LightYellow;
        }

        private string RadiusToString
        {
            get
            {
                // Convert.ToInt32 rounds the radius to the nearest integer, so a radius of 180.4
                // displays as "R = 180".
                return "R = " + Convert.ToInt32(circle.Radius);
            }
        }

        private string CoefToString
        {
            get
            {
                double coef = circle.Comments[0].PositionCoefficient;
                // Coefficients up to 1 show two decimals, and larger ones show none: 0.8 gives
                // "coef = 0.80" and 2.6 gives "coef = 3".
                string psToString = (coef <= 1) ? (coef.ToString("F2")) : (coef.ToString("F0"));

                return "coef = " + psToString;
            }
        }

        private void RenewMover()
        {
            // The list is rebuilt from scratch. Each Insert at index 0 goes ahead of everything
            // added before it, so the final order is the help button, then the panel if it is
            // visible, then the circle's elements.
            mover.Clear();
            circle.IntoMover(mover, 0);
            
			if (info.Visible)
            {
                mover.Insert(0, info);
            }
            mover.Insert(0, scQuestion);
        }

        private void OnPaint(object sender, PaintEventArgs e)
        {
            Graphics grfx = e.Graphics;

            circle.Draw(grfx);
            if (circle.Comments[0].Visible)
            {
                // A red dot of radius 3 marks the anchor point of the first comment.
                Auxi_Drawing.FillEllipse(grfx, circle.Comments[0].Location, 3, Color.Red);
            }
            info.Draw(grfx);
        }


        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            ptMouse_Down = e.Location;

            if (mover.Catch(e.Location, e.Button))
            {
                GraphicalObject goCaught = mover.CaughtSource;

                if (goCaught is CircleCommented)
                {
                    CircleCommented circleCommented = goCaught as CircleCommented;
                    
                    if (e.Button == MouseButtons.Left)
                    {
                        // A left press on node 1 of the circle starts resizing; a right press
                        // anywhere on the circle starts rotation.
                        if (mover.CaughtNode == 1)
                        {
                            circleCommented.StartResizing(e.Location);
                        }
                    }
                    else if (e.Button == MouseButtons.Right)
                    {
                        circleCommented.StartRotation(e.Location);
                    }
                }
            }


            // The menu is cleared on every press, so that assigning a strip on release always
            // raises ContextMenuStripChanged, even when the same menu as before is chosen. That
            // event is what shows the menu.
            ContextMenuStrip = null;
        }

        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            ptMouse_Up = e.Location;

            double distMouseUpDown = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);

            int source_id;
            int node_id;

            if (mover.Release(out source_id, out node_id))
            {
                GraphicalObject goCaught = mover.WasCaughtSource;
                    
                if (e.Button == MouseButtons.Left)
                {
                    if (goCaught is ClosableInfo)
                    {
                        // Node 0 of ClosableInfo is its close square. Releasing the left button
                        // there hides the panel, re-enables the help button and rebuilds the
                        // mover, so the hidden panel can no longer be caught.
                        if (node_id == 0)
                        {
                            info.Visible = false;
                            btnHelp.Enabled = true;

                            RenewMover();
                            this.Invalidate();
                            return;
                        }
                    }
                }
                else if (e.Button == MouseButtons.Right)
                {
                    // A right release within 3 px of the press point counts as a click rather than
                    // the end of a rotation, so only then is a menu or dialog offered.
                    if (distMouseUpDown <= 3)
                    {
                        if (goCaught is CommentToCircle)
                        {
                            // The comment under the cursor is remembered, because the menu item
                            // handlers act on cmntPressed rather than on the menu's sender.
                            cmntPressed = goCaught as CommentToCircle;
                            ContextMenuStrip = menuOnComment;
                            return;
                        }
                        else if (goCaught is CircleCommented)
                        {
                            ContextMenuStrip = menuOnCircle;
                            return;
                        }
                        else if (goCaught is ClosableInfo)
                        {
                            TuningInfo(e.Location);
                        }
                    }
                }
            }
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (mover.Move(e.Location))
            {
                GraphicalObject goCaught = mover.CaughtSource;

                if (e.Button == MouseButtons.Left)
                {
                    // While the radius is dragged, the second comment's text follows it. While the
                    // first comment is dragged, its coefficient text is refreshed.
                    if ((goCaught is CircleCommented) && (mover.CaughtNode == 1))
                    {
                        circle.Comments[1].Text = RadiusToString;
                    }
                    else if (goCaught.ID == circle.Comments[0].ID)
                    {
                        circle.Comments[0].Text = CoefToString;
                    }
                }

                this.Invalidate();
            }
        }

        private void OnContextMenuChanged(object sender, EventArgs e)
        {
            if (ContextMenuStrip != null)
            {
                // The menu opens at the release point, converted from client to screen
                // coordinates.
                ContextMenuStrip.Show(this.PointToScreen(ptMouse_Up));
            }

        }


        private void Click_btnHelp(object sender, EventArgs e)
        {
            info.Visible = true;
            btnHelp.Enabled = false;

            RenewMover();
            this.Invalidate();
        }

        private void Click_miCommentFont(object sender, EventArgs e)
        {
            FontDialog fontDlg = new FontDialog();
            fontDlg.Font = cmntPressed.Font;

            if (fontDlg.ShowDialog() == DialogResult.OK)
            {
                cmntPressed.Font = fontDlg.Font;
                this.Invalidate();
            }
        }

        private void Click_miCommentColor(object sender, EventArgs e)
        {
            ColorDialog clrDlg = new ColorDialog();
            clrDlg.Color = cmntPressed.Color;

            if (clrDlg.ShowDialog() == DialogResult.OK)
            {
                cmntPressed.Color = clrDlg.Color;
                this.Invalidate();
            }
        }

        private void Click_miHideComment(object sender, EventArgs e)
        {
            cmntPressed.Visible = false;

            RenewMover();
            this.Invalidate();
        }

        void TuningInfo(Point pt)
        {
            // No title is passed, so the default title set by ParametersDialog is used. RenewMover
            // is handed over as a delegate, and ParamsChanged repaints the form whenever the
            // dialog reports a change.
            info.ParametersDialog(this, RenewMover, ParamsChanged, null, this.PointToScreen(pt));
            this.Invalidate();
        }

        void ParamsChanged(object sender, EventArgs ea)
        {
            this.Invalidate();
        }

        private void Opening_menuOnCircle(object sender, CancelEventArgs e)
        {
            ToolStripItemCollection itmsInMenu = menuOnCircle.Items;

            // Each item is enabled only when it has something to act on, based on the circle's
            // counts of visible and hidden comments.
            itmsInMenu["miHideComments"].Enabled = circle.CommentsVisibleNumber > 0;
            itmsInMenu["miUnveilComments"].Enabled = circle.CommentsInvisibleNumber > 0;
        }

        private void Click_miHideComments(object sender, EventArgs e)
        {
            for (int i = 0; i < circle.Comments.Count; i++)
            {
                circle.Comments[i].Visible = false;
            }

            // The mover list is rebuilt after the visibility change.
            RenewMover();
            Invalidate();
        }

        private void Click_miUnveilComments(object sender, EventArgs e)
        {
            for (int i = 0; i < circle.Comments.Count; i++)
            {
                circle.Comments[i].Visible = true;
            }

            RenewMover();
            Invalidate();
        }


        private void SaveIntoRegistry()
        {
            // The key path combines Form_Main.strRegKey with this window's suffix and is opened
            // under HKEY_CURRENT_USER. Any registry error is swallowed, so closing the form never
            // fails because of it.
            string strKeyApp = Form_Main.strRegKey + Form_CircleWithComments.strAddRegKey;

            try
            {
                using (RegistryKey regkey = Registry.CurrentUser.CreateSubKey(strKeyApp))
                {
                    if (regkey != null)
                    {
                        regkey.SetValue(name,
                            new string[]
                                         {
                                           m_version.ToString(),
                                           ClientSize.Width.ToString(), 
                                           ClientSize.Height.ToString()
                                         },
                            RegistryValueKind.MultiString);
                        // Each object writes its own values under the name given here, and
                        // RestoreFromRegistry reads them back by the same names.
                        scQuestion.IntoRegistry(regkey, "scQuestion");

                        info.IntoRegistry(regkey, "info");
                        circle.IntoRegistry(regkey, "_0");
                    }
                }
            }
            catch
            {
            }
        }

        private void RestoreFromRegistry()
        {
            // The base path for reading comes from Auxi_DLL_Internal.PathDefinedByExecutable,
            // while SaveIntoRegistry builds its path from Form_Main.strRegKey.
            string strKeyApp = Auxi_DLL_Internal.PathDefinedByExecutable();
            strKeyApp = strKeyApp + strAddRegKey;

            try
            {
                using (RegistryKey regkey = Registry.CurrentUser.OpenSubKey(strKeyApp))
                {
                    if (regkey != null)
                    {
                        string[] ard = (string[])regkey.GetValue(name);

                        if (ard != null)
                        {
                            // The main value must have exactly three items. Items 1 and 2 become
                            // the client width and height.
                            if ((ard.Length == 3) &&
                                (Convert.ToInt32(ard[0]) >= m_version))
                            {
                                this.ClientSize = Auxi_Convert.ToSize(ard, 1);

                                this.scQuestion = SolitaryControl.FromRegistry(regkey, "scQuestion", btnHelp);

                                this.info = ClosableInfo.FromRegistry(this, regkey, "info");
                                this.circle = CircleCommented.FromRegistry(this, this.mover, regkey, "_0");

                                // If any object fails to restore, the method leaves without
                                // setting bRestore. The client size already applied is then
                                // replaced by DefaultView.
                                if ((scQuestion == null) || (info == null) || (circle == null))
                                {
                                    return;
                                }

                                bRestore = true;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }



        Mover mover;

        Point ptMouse_Down;
        Point ptMouse_Up;

        SolitaryControl scQuestion;
        CircleCommented circle;
        /// <summary>
        /// Set on a right-button release over a comment, and read by the comment menu's Font, Color
        /// and Hide handlers.
        /// </summary>
        CommentToCircle cmntPressed;
        ClosableInfo info;

        bool bRestore = false;
    }
}
