using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Drawing;
using System.Drawing.Drawing2D;
using MoveGraphLibrary;

namespace ComplexObjects
{
    partial class Form_SpotsCommented
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.ContextMenuStrip menuOnComment;
		private System.Windows.Forms.ToolStripMenuItem miCommentFont;
		private System.Windows.Forms.ToolStripMenuItem miCommentColor;
		private System.Windows.Forms.Button btnHelp;
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.menuOnComment = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miCommentFont = new System.Windows.Forms.ToolStripMenuItem();
			this.miCommentColor = new System.Windows.Forms.ToolStripMenuItem();
			this.btnHelp = new System.Windows.Forms.Button();
			this.menuOnComment.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuOnComment
			// 
			this.menuOnComment.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miCommentFont,
			this.miCommentColor});
			this.menuOnComment.Name = "menuOnComment";
			this.menuOnComment.ShowImageMargin = false;
			this.menuOnComment.Size = new System.Drawing.Size(229, 48);
			// 
			// miCommentFont
			// 
			this.miCommentFont.Name = "miCommentFont";
			this.miCommentFont.Size = new System.Drawing.Size(228, 22);
			this.miCommentFont.Text = "Font ...";
			this.miCommentFont.Click += new System.EventHandler(this.Click_miCommentFont);
			// 
			// miCommentColor
			// 
			this.miCommentColor.Name = "miCommentColor";
			this.miCommentColor.Size = new System.Drawing.Size(228, 22);
			this.miCommentColor.Text = "Color (comment only) ...";
			this.miCommentColor.Click += new System.EventHandler(this.Click_miCommentColor);
			// 
			// btnHelp
			// 
			this.btnHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnHelp.Location = new System.Drawing.Point(12, 12);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size(30, 30);
			this.btnHelp.TabIndex = 123;
			this.btnHelp.Text = "?";
			this.btnHelp.UseVisualStyleBackColor = true;
			this.btnHelp.Click += new System.EventHandler(this.Click_btnHelp);
			// 
			// Form_SpotsCommented
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(748, 505);
			this.Controls.Add(this.btnHelp);
			this.DoubleBuffered = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_SpotsCommented";
			this.ShowIcon = false;
			this.Text = "Spots with comments";
			this.Load += new System.EventHandler(this.OnLoad);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
			this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
			this.menuOnComment.ResumeLayout(false);
			this.ResumeLayout(false);
		}
    }
}
