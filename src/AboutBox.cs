/*
 * Shows a fixed-size dialog with the program's assembly name and version, filled in by the
 * constructor after InitializeComponent creates the labels. OK_BUTTON returns DialogResult.OK and
 * is the AcceptButton, so clicking it or pressing Enter closes the dialog when it is shown with
 * ShowDialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

namespace PathTestOpt
{
	/// <summary>
	/// バージョン情報画面のフォーム
	/// </summary>
	public class AboutBox : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label ProductNameLabel;
		private System.Windows.Forms.Label VersionLabel;
		private System.Windows.Forms.Button OK_BUTTON;

		public AboutBox()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// プログラム名とバージョンはアセンブリから取得
			AssemblyName name = typeof(AboutBox).Assembly.GetName();
			// This must follow InitializeComponent, because the labels are still null until it
			// runs.
			this.ProductNameLabel.Text = name.Name;
			this.VersionLabel.Text = "バージョン " + name.Version;
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.ProductNameLabel = new System.Windows.Forms.Label();
			this.VersionLabel = new System.Windows.Forms.Label();
			this.OK_BUTTON = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// ProductNameLabel
			// 
			this.ProductNameLabel.Location = new System.Drawing.Point(8, 8);
			this.ProductNameLabel.Name = "ProductNameLabel";
			this.ProductNameLabel.Size = new System.Drawing.Size(272, 16);
			this.ProductNameLabel.TabIndex = 0;
			// 
			// VersionLabel
			// 
			this.VersionLabel.Location = new System.Drawing.Point(8, 32);
			this.VersionLabel.Name = "VersionLabel";
			this.VersionLabel.Size = new System.Drawing.Size(272, 16);
			this.VersionLabel.TabIndex = 1;
			// 
			// OK_BUTTON
			// 
			this.OK_BUTTON.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OK_BUTTON.Location = new System.Drawing.Point(192, 56);
			this.OK_BUTTON.Name = "OK_BUTTON";
			this.OK_BUTTON.Size = new System.Drawing.Size(88, 23);
			this.OK_BUTTON.TabIndex = 2;
			this.OK_BUTTON.Text = "OK";
			// 
			// AboutBox
			// 
			this.AcceptButton = this.OK_BUTTON;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(288, 87);
			this.Controls.Add(this.OK_BUTTON);
			this.Controls.Add(this.VersionLabel);
			this.Controls.Add(this.ProductNameLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutBox";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "バージョン情報";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
