namespace ComplexObjects
{
    partial class Form_CircleWithComments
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
            this.btnHelp = new System.Windows.Forms.Button();
            this.menuOnComment = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miCommentFont = new System.Windows.Forms.ToolStripMenuItem();
            this.miCommentColor = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.miHideComment = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnCircle = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miHideComments = new System.Windows.Forms.ToolStripMenuItem();
            this.miUnveilComments = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnComment.SuspendLayout();
            this.menuOnCircle.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnHelp
            // 
            this.btnHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnHelp.Location = new System.Drawing.Point(12, 12);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(30, 30);
            this.btnHelp.TabIndex = 124;
            this.btnHelp.Text = "?";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.Click_btnHelp);
            // 
            // menuOnComment
            // 
            this.menuOnComment.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miCommentFont,
            this.miCommentColor,
            this.toolStripSeparator1,
            this.miHideComment});
            this.menuOnComment.Name = "menuOnComment";
            this.menuOnComment.ShowImageMargin = false;
            this.menuOnComment.Size = new System.Drawing.Size(174, 76);
            // 
            // miCommentFont
            // 
            this.miCommentFont.Name = "miCommentFont";
            this.miCommentFont.Size = new System.Drawing.Size(173, 22);
            this.miCommentFont.Text = "Font...";
            this.miCommentFont.Click += new System.EventHandler(this.Click_miCommentFont);
            // 
            // miCommentColor
            // 
            this.miCommentColor.Name = "miCommentColor";
            this.miCommentColor.Size = new System.Drawing.Size(173, 22);
            this.miCommentColor.Text = "Color...";
            this.miCommentColor.Click += new System.EventHandler(this.Click_miCommentColor);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(170, 6);
            // 
            // miHideComment
            // 
            this.miHideComment.Name = "miHideComment";
            this.miHideComment.Size = new System.Drawing.Size(173, 22);
            this.miHideComment.Text = "Hide (comment)";
            this.miHideComment.Click += new System.EventHandler(this.Click_miHideComment);
            // 
            // menuOnCircle
            // 
            this.menuOnCircle.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miHideComments,
            this.miUnveilComments});
            this.menuOnCircle.Name = "menuOnCircle";
            this.menuOnCircle.ShowCheckMargin = true;
            this.menuOnCircle.ShowImageMargin = false;
            this.menuOnCircle.Size = new System.Drawing.Size(204, 70);
            this.menuOnCircle.Opening += new System.ComponentModel.CancelEventHandler(this.Opening_menuOnCircle);
            // 
            // miHideComments
            // 
            this.miHideComments.Name = "miHideComments";
            this.miHideComments.Size = new System.Drawing.Size(203, 22);
            this.miHideComments.Text = "Hide comments";
            this.miHideComments.Click += new System.EventHandler(this.Click_miHideComments);
            // 
            // miUnveilComments
            // 
            this.miUnveilComments.Name = "miUnveilComments";
            this.miUnveilComments.Size = new System.Drawing.Size(203, 22);
            this.miUnveilComments.Text = "Unveil comments";
            this.miUnveilComments.Click += new System.EventHandler(this.Click_miUnveilComments);
            // 
            // Form_CircleWithComments
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(612, 501);
            this.Controls.Add(this.btnHelp);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_CircleWithComments";
            this.ShowIcon = false;
            this.Text = "Circle with comments";
            this.Load += new System.EventHandler(this.OnLoad);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
            this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            this.menuOnComment.ResumeLayout(false);
            this.menuOnCircle.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.ContextMenuStrip menuOnComment;
        private System.Windows.Forms.ToolStripMenuItem miCommentFont;
        private System.Windows.Forms.ToolStripMenuItem miCommentColor;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem miHideComment;
        private System.Windows.Forms.ContextMenuStrip menuOnCircle;
        private System.Windows.Forms.ToolStripMenuItem miHideComments;
        private System.Windows.Forms.ToolStripMenuItem miUnveilComments;
    }
}
