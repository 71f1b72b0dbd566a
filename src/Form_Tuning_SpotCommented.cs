/*
 * A dialog that edits a new SpotCommented built from the values of a source spot: spot color and
 * radius, and the comment's text, font, color and automatic placement. The constructor builds the
 * sample. OnLoad then either restores the layout from the registry or builds it with DefaultView,
 * and RenewMover registers every movable element with the mover. The mouse handlers route presses
 * through the mover: a short left click on a grid cell picks a radius, a short right click on the
 * comment group opens its parameters dialog, and a short right click on empty space shows a
 * context menu. Edits go straight into the sample, which Sample returns, and the layout and form
 * font are saved to the registry on closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using MoveGraphLibrary;

#nullable disable

namespace ComplexObjects;

public class Form_Tuning_SpotCommented : Form
{
    private const string strAddRegKey = "Form_Tuning_SpotCommented";
    private const string nameMain = "Main";
    /// <summary>
    /// Stored as the first entry of the Main value. RestoreFromRegistry ignores saved data with a
    /// lower version, so raising this number discards older saved layouts.
    /// </summary>
    private int m_version = 618;
    private IContainer components;
    private TextBox textboxCmnt;
    private CheckBox checkboxAutomaticPlacement;
    private Button btnOK;
    private Button btnCommentColor;
    private Button btnCommentFont;
    private Button btnSpotColor;
    private ContextMenuStrip menuOnEmpty;
    private ToolStripMenuItem miFontForForm;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripMenuItem miDefaultView;
    private Point ptMouseInit;
    private bool bAllowTextChange;
    private bool bCheckboxEnabled;
    private Mover mover;
    private Point ptMouse_Down;
    private Point ptMouse_Up;
    /// <summary>
    /// Created either by DefaultView or by RestoreFromRegistry, so these must exist before
    /// RenewMover and OnPaint run.
    /// </summary>
    private RectangleAllCellsInView rrRadiusSamples;
    private SpotCommented m_sample;
    private CommentedControlLTP ccSpotColor;
    private SolitaryControl scOK;
    private ElasticGroup groupComment;
    /// <summary>
    /// The order is fixed: font button, color button, text box, checkbox. DefaultView wraps indexes
    /// 2 and 3 with labels, and ElasticGroup.FromRegistry receives this same array.
    /// </summary>
    private Control[] ctrlsGroup;
    private Pen penGrid;
    /// <summary>
    /// Holds the index of the selected cell, which is the radius minus Spot.MinRadius. For example,
    /// radius 5 with a minimum of 3 gives cell 2.
    /// </summary>
    private int iSelectedCell;
    /// <summary>
    /// Set to -1 when the current press did not land on a grid cell.
    /// </summary>
    private int iPressedCell = -1;
    private Font fntSelected;
    /// <summary>
    /// Set to true only when all four layout elements are read back, which lets OnLoad skip
    /// DefaultView.
    /// </summary>
    private bool bRestore;

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      components = new Container();
      textboxCmnt = new TextBox();
      checkboxAutomaticPlacement = new CheckBox();
      btnOK = new Button();
      btnCommentColor = new Button();
      btnCommentFont = new Button();
      btnSpotColor = new Button();
      menuOnEmpty = new ContextMenuStrip(components);
      miFontForForm = new ToolStripMenuItem();
      toolStripSeparator1 = new ToolStripSeparator();
      miDefaultView = new ToolStripMenuItem();
      menuOnEmpty.SuspendLayout();
      SuspendLayout();
      textboxCmnt.Location = new Point(185, 177);
      textboxCmnt.MaximumSize = new Size(200, 50);
      textboxCmnt.MinimumSize = new Size(40, 20);
      textboxCmnt.Name = "textboxCmnt";
      textboxCmnt.Size = new Size(74, 22);
      textboxCmnt.TabIndex = 20;
      textboxCmnt.KeyPress += KeyPress_textboxCmnt;
      checkboxAutomaticPlacement.AutoSize = true;
      checkboxAutomaticPlacement.Location = new Point(185, 211);
      checkboxAutomaticPlacement.Name = "checkboxAutomaticPlacement";
      checkboxAutomaticPlacement.Size = new Size(18, 17);
      checkboxAutomaticPlacement.TabIndex = 19;
      checkboxAutomaticPlacement.UseVisualStyleBackColor = true;
      checkboxAutomaticPlacement.CheckStateChanged += CheckStateChanged_checkAutomaticPlacement;
      btnOK.DialogResult = DialogResult.OK;
      btnOK.Location = new Point(191, 276);
      btnOK.MaximumSize = new Size(200, 200);
      btnOK.MinimumSize = new Size(16, 16);
      btnOK.Name = "btnOK";
      btnOK.Size = new Size(100, 28);
      btnOK.TabIndex = 18;
      btnOK.Text = "OK";
      btnOK.UseVisualStyleBackColor = true;
      btnCommentColor.Image = ComplexObjects.Properties.Resources.palette_;
      btnCommentColor.Location = new Point(233, 133);
      btnCommentColor.Name = "btnCommentColor";
      btnCommentColor.Size = new Size(28, 28);
      btnCommentColor.TabIndex = 17;
      btnCommentColor.UseVisualStyleBackColor = true;
      btnCommentColor.Click += Click_btnCommentColor;
      btnCommentFont.Image = ComplexObjects.Properties.Resources.Font;
      btnCommentFont.Location = new Point(185, 133);
      btnCommentFont.Name = "btnCommentFont";
      btnCommentFont.Size = new Size(28, 28);
      btnCommentFont.TabIndex = 16;
      btnCommentFont.UseVisualStyleBackColor = true;
      btnCommentFont.Click += Click_btnCommentFont;
      btnSpotColor.Image = ComplexObjects.Properties.Resources.palette_;
      btnSpotColor.Location = new Point(217, 46);
      btnSpotColor.Name = "btnSpotColor";
      btnSpotColor.Size = new Size(28, 28);
      btnSpotColor.TabIndex = 15;
      btnSpotColor.UseVisualStyleBackColor = true;
      btnSpotColor.Click += Click_btnSpotColor;
      menuOnEmpty.Items.AddRange(new ToolStripItem[3]
      {
        miFontForForm,
        toolStripSeparator1,
        miDefaultView
      });
      menuOnEmpty.Name = "menuOnEmpty";
      menuOnEmpty.ShowImageMargin = false;
      menuOnEmpty.Size = new Size(196, 76);
      miFontForForm.Name = "miFontForForm";
      miFontForForm.Size = new Size(195, 22);
      miFontForForm.Text = "Font for the form...";
      miFontForForm.Click += Click_miFontForForm;
      toolStripSeparator1.Name = "toolStripSeparator1";
      toolStripSeparator1.Size = new Size(192, 6);
      miDefaultView.Name = "miDefaultView";
      miDefaultView.Size = new Size(195, 22);
      miDefaultView.Text = "Default view";
      miDefaultView.Click += Click_miDefaultView;
      AutoScaleDimensions = new SizeF(8f, 16f);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new Size(477, 350);
      Controls.Add(textboxCmnt);
      Controls.Add(checkboxAutomaticPlacement);
      Controls.Add(btnOK);
      Controls.Add(btnCommentColor);
      Controls.Add(btnCommentFont);
      Controls.Add(btnSpotColor);
      DoubleBuffered = true;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = strAddRegKey;
      ShowIcon = false;
      Text = strAddRegKey;
      Load += OnLoad;
      MouseUp += OnMouseUp;
      Paint += OnPaint;
      ContextMenuStripChanged += OnContextMenuChanged;
      MouseDown += OnMouseDown;
      FormClosing += OnFormClosing;
      MouseMove += OnMouseMove;
      menuOnEmpty.ResumeLayout(false);
      ResumeLayout(false);
      PerformLayout();
    }

    public Form_Tuning_SpotCommented(
      Point ptMouseScreen,
      string title,
      SpotCommented spotSrc,
      bool bAllowTxtChange,
      bool bEnableCheckbox)
    {
      InitializeComponent();
      ptMouseInit = ptMouseScreen;
      Text = title;
      bAllowTextChange = bAllowTxtChange;
      bCheckboxEnabled = bEnableCheckbox;
      mover = new Mover(this);
      fntSelected = Font;
      Spaces spaces = new Spaces(this);
      SizeF shiftFromAreaToSpot = spotSrc.ShiftFromAreaToSpot;
      // Places the sample so the top-left of its surrounding area sits at the form margins. The
      // shift from area corner to spot center is added to the side and top spaces. The angle goes
      // through RadianToDegree because the source holds it in radians.
      m_sample = new SpotCommented(this, new PointF(spaces.FormSideSpace + Convert.ToInt32(shiftFromAreaToSpot.Width), spaces.FormTopSpace + Convert.ToInt32(shiftFromAreaToSpot.Height)), spotSrc.Radius, spotSrc.Color, Auxi_Convert.RadianToDegree(spotSrc.AngleToComment), spotSrc.DistanceToComment, spotSrc.Comment.Text, spotSrc.Comment.Font, spotSrc.Comment.Color);
      m_sample.Comment.UseCalcMethod = spotSrc.Comment.UseCalcMethod;
      m_sample.Comment.Visible = spotSrc.Comment.Visible;
      penGrid = new Pen(Auxi_Colours.IntermediateClr(0.3, BackColor, Color.Black));
      // Marks the cell that matches the source radius, so the grid opens with that radius
      // highlighted.
      iSelectedCell = m_sample.Radius - Spot.MinRadius;
      ctrlsGroup = new Control[4]
      {
        btnCommentFont,
        btnCommentColor,
        textboxCmnt,
        checkboxAutomaticPlacement
      };
    }

    private void OnLoad(object sender, EventArgs e)
    {
      // When any piece is missing from the registry, bRestore stays false and DefaultView builds
      // the whole layout instead.
      RestoreFromRegistry();
      if (!bRestore)
        DefaultView();
      textboxCmnt.Text = m_sample.Comment.Text;
      textboxCmnt.Enabled = bAllowTextChange;
      checkboxAutomaticPlacement.Enabled = bCheckboxEnabled;
      checkboxAutomaticPlacement.Checked = m_sample.Comment.UseCalcMethod;
      // Runs after the layout is built, so the form's final size is known when it is positioned
      // near the mouse point.
      Location = Auxi_Common.FormPosition(this, ptMouseInit, m_sample.Radius);
      RenewMover();
    }

    private void OnFormClosing(object sender, FormClosingEventArgs e) => SaveIntoRegistry();

    /// <summary>
    /// The sample is added first and every later Insert(0, …) goes in front of it. The final list
    /// is scOK, the group's elements, ccSpotColor, rrRadiusSamples, then m_sample.
    /// </summary>
    private void RenewMover()
    {
      mover.Clear();
      mover.Add(m_sample);
      mover.Insert(0, rrRadiusSamples);
      mover.Insert(0, ccSpotColor);
      groupComment.IntoMover(mover, 0);
      mover.Insert(0, scOK);
    }

    /// <summary>
    /// Creates new ccSpotColor, rrRadiusSamples, groupComment and scOK objects. RenewMover must
    /// follow, or the mover keeps the replaced objects.
    /// </summary>
    private void DefaultView()
    {
      Spaces spaces = new Spaces(this, fntSelected);
      SizeF shiftFromAreaToSpot = m_sample.ShiftFromAreaToSpot;
      // Moves the sample by target center minus current center. For example, side space 10 and
      // shift 20 with center X 50 give a move of -20.
      int x = Convert.ToInt32(spaces.FormSideSpace + shiftFromAreaToSpot.Width - m_sample.Center.X);
      int y = Convert.ToInt32(spaces.FormTopSpace + shiftFromAreaToSpot.Height - m_sample.Center.Y);
      m_sample.Move(x, y);
      btnSpotColor.Location = Point.Round(new PointF(m_sample.RectAround.Right + spaces.Hor_betweenFrames, spaces.FormTopSpace));
      ccSpotColor = new CommentedControlLTP(this, btnSpotColor, "Spot color", fntSelected);
      // One cell per radius from MinRadius to MaxRadius inclusive; each square cell fits the
      // largest spot plus 4 pixels each side. Example: radii 3..12 give 10 cells of 32 pixels, laid
      // out 5 columns by 2 rows, a 160x64 area.
      int nCells = Spot.MaxRadius - Spot.MinRadius + 1;
      int sideCell = Spot.MaxRadius * 2 + 8;
      // The grid is two rows, with the column count rounded up. 10 cells give 5 columns and 11
      // cells give 6, leaving one empty cell.
      rrRadiusSamples = new RectangleAllCellsInView(new Rectangle(btnSpotColor.Left, ccSpotColor.RectAround.Bottom + spaces.VerMin, (nCells + 1) / 2 * sideCell, sideCell * 2), nCells, sideCell, sideCell, new Delegate_Draw(DrawRadiusSamples));
      rrRadiusSamples.AreaCursor = Cursors.Hand;
      btnCommentColor.Location = new Point(btnCommentFont.Right + 2 * spaces.Hor_betweenFrames, btnCommentFont.Top);
      textboxCmnt.Location = new Point(btnCommentFont.Left, btnCommentFont.Bottom + spaces.VerMin);
      checkboxAutomaticPlacement.Location = new Point(btnCommentFont.Left, textboxCmnt.Bottom + spaces.Ver_betweenFrames);
      checkboxAutomaticPlacement.Enabled = bCheckboxEnabled;
      groupComment = new ElasticGroup(this, new ElasticGroupElement[4]
      {
        new ElasticGroupElement(ctrlsGroup[0]),
        new ElasticGroupElement(ctrlsGroup[1]),
        new ElasticGroupElement(new CommentedControlLTP(this, ctrlsGroup[2], "Text of comment", fntSelected)),
        new ElasticGroupElement(new CommentedControlLTP(this, ctrlsGroup[3], "Use automatic placement", fntSelected))
      }, "Comment", fntSelected);
      // The comment group starts below whichever is lower, the sample or the radius grid.
      float yGroup = Math.Max(m_sample.RectAround.Bottom, rrRadiusSamples.Area.Bottom) + spaces.Ver_betweenFrames;
      groupComment.Location = Point.Round(new PointF(spaces.FormSideSpace, yGroup));
      int cxClient = Math.Max(Math.Max(ccSpotColor.RectAround.Right, rrRadiusSamples.Area.Right), groupComment.FrameArea.Right) + spaces.FormSideSpace;
      // Centers the OK button on the computed client width, below the comment group.
      btnOK.Location = new Point((cxClient - btnOK.Width) / 2, groupComment.FrameArea.Bottom + 2 * spaces.Ver_betweenFrames);
      scOK = new SolitaryControl(btnOK);
      ClientSize = new Size(cxClient, btnOK.Bottom + spaces.FormBtmSpace);
    }

    /// <summary>
    /// Draws the inner grid lines, a sunken border and one black spot per cell, with radius cell
    /// index plus MinRadius. The selected cell gets a white fill inset 2 pixels from its edges.
    /// </summary>
    private void DrawRadiusSamples(Graphics grfx)
    {
      Rectangle area = rrRadiusSamples.Area;
      // Lines start at index 1, so the left and top edges come from the 3D border, not from the
      // grid pen.
      for (int index = 1; index <= rrRadiusSamples.Columns; ++index)
      {
        int x = area.Left + index * rrRadiusSamples.CellWidth;
        grfx.DrawLine(penGrid, x, area.Top, x, area.Bottom);
      }
      for (int index = 1; index <= rrRadiusSamples.Rows; ++index)
      {
        int y = area.Top + index * rrRadiusSamples.CellHeight;
        grfx.DrawLine(penGrid, area.Left, y, area.Right, y);
      }
      int nCells = Spot.MaxRadius - Spot.MinRadius + 1;
      ControlPaint.DrawBorder3D(grfx, area, Border3DStyle.Sunken);
      for (int index = 0; index < nCells; ++index)
      {
        Rectangle cellArea = rrRadiusSamples.CellArea(index);
        if (index == iSelectedCell)
        {
          cellArea.Inflate(-2, -2);
          grfx.FillRectangle(Brushes.White, cellArea);
        }
        Auxi_Drawing.FillEllipse(grfx, Auxi_Geometry.Middle(cellArea), index + Spot.MinRadius, Color.Black);
      }
    }

    private void OnMouseDown(object sender, MouseEventArgs e)
    {
      ptMouse_Down = e.Location;
      iPressedCell = -1;
      if (mover.Catch(e.Location, e.Button))
      {
        // A press counts as a cell press only when the caught node is the last one, the whole-area
        // node of RectangleAllCellsInView. The other nodes are its resize handles, so pressing
        // them leaves iPressedCell at -1.
        GraphicalObject caughtSource = mover.CaughtSource;
        // A press counts as a cell press only when the caught node is the last one, the whole-area
        // node of RectangleAllCellsInView; other nodes are its resize handles, so pressing them
        // leaves iPressedCell at -1.
        if (caughtSource is RectangleAllCellsInView && e.Button == MouseButtons.Left && mover.CaughtNode == rrRadiusSamples.NodesCount - 1)
          iPressedCell = rrRadiusSamples.CellOrderByPoint(e.Location, out int _, out int _);
      }
      // Clears any earlier menu so that the next assignment in OnMouseUp counts as a change and
      // fires OnContextMenuChanged.
      ContextMenuStrip = null;
    }

    private void OnMouseUp(object sender, MouseEventArgs e)
    {
      ptMouse_Up = e.Location;
      // Measured before the release, because the click tests below depend on how far the mouse
      // moved between press and release.
      double dist = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);
      if (mover.Release())
      {
        // A click is a release within 3 pixels of the press. A longer drag only moves the grid and
        // keeps the selected radius. iPressedCell is -1 unless this press was on a cell.
        GraphicalObject wasCaughtSource = mover.WasCaughtSource;
        // A click is a release within 3 pixels of the press; a longer drag only moves the grid and
        // keeps the selected radius. iPressedCell is -1 unless this press was on a cell.
        if (wasCaughtSource is RectangleAllCellsInView && dist <= 3.0 && e.Button == MouseButtons.Left && iPressedCell >= 0)
        {
          iSelectedCell = iPressedCell;
          m_sample.Radius = iSelectedCell + Spot.MinRadius;
          Invalidate();
        }
        else
        {
          if (!(wasCaughtSource is ElasticGroup) || !(dist <= 3.0) || e.Button != MouseButtons.Right)
            return;
          groupComment.ParametersDialog(this, new EventHandler(ParametersChanged), PointToScreen(ptMouse_Up));
        }
      }
      else
      {
        // No element was caught, so only a short right click on empty space shows the form's own
        // menu.
        if (e.Button != MouseButtons.Right || !(dist <= 3.0))
          return;
        // Assigning the menu raises ContextMenuStripChanged, and OnContextMenuChanged then shows
        // the menu at the release point.
        ContextMenuStrip = menuOnEmpty;
      }
    }

    private void OnMouseMove(object sender, MouseEventArgs e)
    {
      if (!mover.Move(e.Location))
        return;
      Invalidate();
    }

    private void ParametersChanged(object sender, EventArgs ea)
    {
      // Called back by the group's parameters dialog so the frame is recalculated after its
      // settings change.
      groupComment.Update();
      Invalidate();
    }

    private void OnContextMenuChanged(object sender, EventArgs e)
    {
      if (ContextMenuStrip == null)
        return;
      ContextMenuStrip.Show(PointToScreen(ptMouse_Up));
    }

    private void OnPaint(object sender, PaintEventArgs e)
    {
      Graphics graphics = e.Graphics;
      m_sample.Draw(graphics);
      rrRadiusSamples.Draw(graphics);
      ccSpotColor.Draw(graphics);
      groupComment.Draw(graphics);
    }

    private void Click_btnSpotColor(object sender, EventArgs e)
    {
      ColorDialog colorDialog = new ColorDialog();
      colorDialog.Color = m_sample.Color;
      if (colorDialog.ShowDialog() != DialogResult.OK)
        return;
      m_sample.Color = colorDialog.Color;
      Invalidate();
    }

    private void Click_btnCommentColor(object sender, EventArgs e)
    {
      ColorDialog colorDialog = new ColorDialog();
      colorDialog.Color = m_sample.Comment.Color;
      if (colorDialog.ShowDialog() != DialogResult.OK)
        return;
      m_sample.Comment.Color = colorDialog.Color;
      Invalidate();
    }

    private void Click_btnCommentFont(object sender, EventArgs e)
    {
      FontDialog fontDialog = new FontDialog();
      fontDialog.Font = m_sample.Comment.Font;
      if (fontDialog.ShowDialog() != DialogResult.OK)
        return;
      m_sample.Comment.Font = fontDialog.Font;
      Invalidate();
    }

    private void KeyPress_textboxCmnt(object sender, KeyPressEventArgs e)
    {
      TextBox textBox = (TextBox) sender;
      // Only Enter commits the text. Until then, typing changes the text box but not the sample's
      // comment.
      if (e.KeyChar != '\r')
        return;
      // The text is trimmed first, so input made only of spaces counts as empty and is rejected
      // with a message.
      string text = textBox.Text.Trim();
      if (string.IsNullOrEmpty(text))
      {
        MessageBox.Show("Comment cannot be empty", "Invalid comment", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      }
      else
      {
        m_sample.Comment.Text = text;
        Invalidate();
      }
    }

    private void CheckStateChanged_checkAutomaticPlacement(object sender, EventArgs e)
    {
      m_sample.Comment.UseCalcMethod = checkboxAutomaticPlacement.Checked;
    }

    /// <summary>
    /// Returns the edited sample object itself, with every change made in the dialog already
    /// applied.
    /// </summary>
    public SpotCommented Sample => m_sample;

    private void Click_miFontForForm(object sender, EventArgs e)
    {
      FontDialog fontDialog = new FontDialog();
      fontDialog.Font = fntSelected;
      if (fontDialog.ShowDialog() != DialogResult.OK)
        return;
      // The form font changes only the labels of the layout elements and the OK button, never the
      // sample's comment font.
      fntSelected = fontDialog.Font;
      ccSpotColor.Font = fntSelected;
      groupComment.Font = fntSelected;
      scOK.Font = fntSelected;
      Invalidate();
    }

    private void Click_miDefaultView(object sender, EventArgs e)
    {
      // The checkbox state is captured before the rebuild and applied again to both the checkbox
      // and the sample, so resetting the view keeps the placement mode.
      bool bAutomatic = checkboxAutomaticPlacement.Checked;
      DefaultView();
      checkboxAutomaticPlacement.Checked = bAutomatic;
      m_sample.Comment.UseCalcMethod = bAutomatic;
      RenewMover();
      Invalidate();
    }

    private void SaveIntoRegistry()
    {
      // The subkey name is the main form's key with this form's name appended, and
      // RestoreFromRegistry reads the same path.
      string name = Form_Main.strRegKey + strAddRegKey;
      RegistryKey registryKey = null;
      try
      {
        registryKey = Registry.CurrentUser.CreateSubKey(name);
        if (registryKey != null)
        {
          // Entries are version, client width, client height, the sample area's left and top, then
          // font name, size in points and style. RestoreFromRegistry requires exactly 8.
          string[] strArray = new string[8]
          {
            m_version.ToString(),
            ClientSize.Width.ToString(),
            ClientSize.Height.ToString(),
            m_sample.RectAround.Left.ToString(),
            m_sample.RectAround.Top.ToString(),
            fntSelected.Name,
            fntSelected.SizeInPoints.ToString(),
            ((int) fntSelected.Style).ToString()
          };
          registryKey.SetValue(nameMain, strArray, RegistryValueKind.MultiString);
          rrRadiusSamples.IntoRegistry(registryKey, nameof (rrRadiusSamples));
          ccSpotColor.IntoRegistry(registryKey, nameof (ccSpotColor));
          groupComment.IntoRegistry(registryKey, nameof (groupComment));
          scOK.IntoRegistry(registryKey, nameof (scOK));
        }
      }
      catch
      {
      }
      finally
      {
        // The key is closed whether or not saving threw, and the empty catch drops any registry
        // error.
        registryKey?.Close();
      }
    }

    private void RestoreFromRegistry()
    {
      string name = Form_Main.strRegKey + strAddRegKey;
      RegistryKey registryKey = null;
      try
      {
        registryKey = Registry.CurrentUser.OpenSubKey(name);
        if (registryKey == null)
          return;
        // A value of another type makes the cast throw. The catch then leaves bRestore false, and
        // the default view is used.
        string[] strArray = (string[]) registryKey.GetValue(nameMain);
        if (strArray == null || strArray.Length != 8 || Convert.ToInt32(strArray[0]) < m_version)
          return;
        ClientSize = Auxi_Convert.ToSize(strArray, 1);
        // The saved values are the area's corner. Adding the shift gives the saved center, and
        // subtracting the current center gives the move.
        int x = Convert.ToInt32(Convert.ToSingle(strArray[3]) + m_sample.ShiftFromAreaToSpot.Width - m_sample.Center.X);
        int y = Convert.ToInt32(Convert.ToSingle(strArray[4]) + m_sample.ShiftFromAreaToSpot.Height - m_sample.Center.Y);
        m_sample.Move(x, y);
        // Reads the font from entries 5 to 7: name, size in points and style.
        fntSelected = Auxi_Convert.ToFont(strArray, 5);
        rrRadiusSamples = RectangleAllCellsInView.FromRegistry(registryKey, "rrRadiusSamples", new Delegate_Draw(DrawRadiusSamples));
        ccSpotColor = CommentedControlLTP.FromRegistry(this, registryKey, "ccSpotColor", btnSpotColor);
        groupComment = ElasticGroup.FromRegistry(this, registryKey, "groupComment", ctrlsGroup);
        scOK = SolitaryControl.FromRegistry(registryKey, "scOK", btnOK);
        // If any element is missing, the return leaves bRestore false and DefaultView rebuilds
        // everything. The ClientSize and sample move already applied here are then recomputed.
        if (rrRadiusSamples == null || groupComment == null || ccSpotColor == null || scOK == null)
          return;
        bRestore = true;
      }
      catch
      {
      }
      finally
      {
        registryKey?.Close();
      }
    }
}
