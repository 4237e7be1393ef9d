/*
 * Edits five numeric path-test settings that are stored as string values under one registry key in
 * HKEY_LOCAL_MACHINE. On load, the form pairs each text box with a registry value name by array
 * index and fills the boxes from the registry. OK checks that every box holds only digits and is
 * no greater than Int32.MaxValue. Only when all boxes pass does it write them back and close;
 * Cancel closes without saving.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

namespace PathTestOpt
{
	/// <summary>
	/// プロパティ画面のフォーム
	/// </summary>
	public class PathTestOptForm : System.Windows.Forms.Form 
	{
		private System.Windows.Forms.Button OK_BUTTON;
		private System.Windows.Forms.Button CANCEL_BUTTON;
		/// <summary>
		/// Shared by the read and write helpers, which each open a fresh key here and close it
		/// before returning a value.
		/// </summary>
		private RegistryKey PathTestReg;
		private System.Windows.Forms.Label ExeCountLabel;
		private System.Windows.Forms.Label TimeoutLabel;
		private System.Windows.Forms.Label DataSizeLabel;
		private System.Windows.Forms.Label HopLabel;
		private System.Windows.Forms.Label IntervalLabel;
		private System.Windows.Forms.TextBox ExeCountTextBox;
		private System.Windows.Forms.TextBox TimeoutTextBox;
		private System.Windows.Forms.TextBox DataSizeTextBox;
		private System.Windows.Forms.TextBox HopTextBox;
		private System.Windows.Forms.TextBox IntervalTextBox;
		/// <summary>
		/// Built in Load, where index i pairs with RegNameList[i], so both arrays must keep the
		/// same order and length.
		/// </summary>
		private System.Windows.Forms.TextBox[] TextBoxList;
		private System.Windows.Forms.Button ABOUT_BUTTON;
		// レジストリのパス
		private string Path = @"SOFTWARE\FenneVel\SwimManager";
		// 登録する際の名前
		private string[] RegNameList = {"PathTestQueries",
										   "PathTestTimeout",
										   "PathTestDataSize",
										   "PathTestMaxHop",
										   "PathTestInterval"};

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PathTestOptForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PathTestOptForm));
			this.ExeCountTextBox = new System.Windows.Forms.TextBox();
			this.OK_BUTTON = new System.Windows.Forms.Button();
			this.CANCEL_BUTTON = new System.Windows.Forms.Button();
			this.ExeCountLabel = new System.Windows.Forms.Label();
			this.TimeoutLabel = new System.Windows.Forms.Label();
			this.TimeoutTextBox = new System.Windows.Forms.TextBox();
			this.DataSizeLabel = new System.Windows.Forms.Label();
			this.DataSizeTextBox = new System.Windows.Forms.TextBox();
			this.HopLabel = new System.Windows.Forms.Label();
			this.HopTextBox = new System.Windows.Forms.TextBox();
			this.IntervalLabel = new System.Windows.Forms.Label();
			this.IntervalTextBox = new System.Windows.Forms.TextBox();
			this.ABOUT_BUTTON = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// ExeCountTextBox
			// 
			this.ExeCountTextBox.Location = new System.Drawing.Point(136, 8);
			this.ExeCountTextBox.MaxLength = 10;
			this.ExeCountTextBox.Name = "ExeCountTextBox";
			this.ExeCountTextBox.Size = new System.Drawing.Size(144, 19);
			this.ExeCountTextBox.TabIndex = 1;
			this.ExeCountTextBox.Text = "";
			// 
			// OK_BUTTON
			// 
			this.OK_BUTTON.Location = new System.Drawing.Point(296, 8);
			this.OK_BUTTON.Name = "OK_BUTTON";
			this.OK_BUTTON.Size = new System.Drawing.Size(88, 23);
			this.OK_BUTTON.TabIndex = 10;
			this.OK_BUTTON.Text = "OK";
			this.OK_BUTTON.Click += new System.EventHandler(this.OK_BUTTON_Click);
			// 
			// CANCEL_BUTTON
			// 
			this.CANCEL_BUTTON.Location = new System.Drawing.Point(296, 40);
			this.CANCEL_BUTTON.Name = "CANCEL_BUTTON";
			this.CANCEL_BUTTON.Size = new System.Drawing.Size(88, 23);
			this.CANCEL_BUTTON.TabIndex = 11;
			this.CANCEL_BUTTON.Text = "キャンセル";
			this.CANCEL_BUTTON.Click += new System.EventHandler(this.CANCEL_BUTTON_Click);
			// 
			// ExeCountLabel
			// 
			this.ExeCountLabel.Location = new System.Drawing.Point(8, 8);
			this.ExeCountLabel.Name = "ExeCountLabel";
			this.ExeCountLabel.Size = new System.Drawing.Size(96, 16);
			this.ExeCountLabel.TabIndex = 0;
			this.ExeCountLabel.Text = "実行回数(回) (&E):";
			// 
			// TimeoutLabel
			// 
			this.TimeoutLabel.Location = new System.Drawing.Point(8, 40);
			this.TimeoutLabel.Name = "TimeoutLabel";
			this.TimeoutLabel.Size = new System.Drawing.Size(120, 16);
			this.TimeoutLabel.TabIndex = 2;
			this.TimeoutLabel.Text = "タイムアウト値(秒) (&T):";
			// 
			// TimeoutTextBox
			// 
			this.TimeoutTextBox.Location = new System.Drawing.Point(136, 40);
			this.TimeoutTextBox.MaxLength = 10;
			this.TimeoutTextBox.Name = "TimeoutTextBox";
			this.TimeoutTextBox.Size = new System.Drawing.Size(144, 19);
			this.TimeoutTextBox.TabIndex = 3;
			this.TimeoutTextBox.Text = "";
			// 
			// DataSizeLabel
			// 
			this.DataSizeLabel.Location = new System.Drawing.Point(8, 72);
			this.DataSizeLabel.Name = "DataSizeLabel";
			this.DataSizeLabel.Size = new System.Drawing.Size(120, 16);
			this.DataSizeLabel.TabIndex = 4;
			this.DataSizeLabel.Text = "データサイズ(Byte) (&D):";
			// 
			// DataSizeTextBox
			// 
			this.DataSizeTextBox.Location = new System.Drawing.Point(136, 72);
			this.DataSizeTextBox.MaxLength = 10;
			this.DataSizeTextBox.Name = "DataSizeTextBox";
			this.DataSizeTextBox.Size = new System.Drawing.Size(144, 19);
			this.DataSizeTextBox.TabIndex = 5;
			this.DataSizeTextBox.Text = "";
			// 
			// HopLabel
			// 
			this.HopLabel.Location = new System.Drawing.Point(8, 104);
			this.HopLabel.Name = "HopLabel";
			this.HopLabel.Size = new System.Drawing.Size(88, 16);
			this.HopLabel.TabIndex = 6;
			this.HopLabel.Text = "ホップ数(回) (&H):";
			// 
			// HopTextBox
			// 
			this.HopTextBox.Location = new System.Drawing.Point(136, 104);
			this.HopTextBox.MaxLength = 10;
			this.HopTextBox.Name = "HopTextBox";
			this.HopTextBox.Size = new System.Drawing.Size(144, 19);
			this.HopTextBox.TabIndex = 7;
			this.HopTextBox.Text = "";
			// 
			// IntervalLabel
			// 
			this.IntervalLabel.Location = new System.Drawing.Point(8, 136);
			this.IntervalLabel.Name = "IntervalLabel";
			this.IntervalLabel.Size = new System.Drawing.Size(88, 16);
			this.IntervalLabel.TabIndex = 8;
			this.IntervalLabel.Text = "間隔(ミリ秒) (&I):";
			// 
			// IntervalTextBox
			// 
			this.IntervalTextBox.Location = new System.Drawing.Point(136, 136);
			this.IntervalTextBox.MaxLength = 10;
			this.IntervalTextBox.Name = "IntervalTextBox";
			this.IntervalTextBox.Size = new System.Drawing.Size(144, 19);
			this.IntervalTextBox.TabIndex = 9;
			this.IntervalTextBox.Text = "";
			// 
			// ABOUT_BUTTON
			// 
			this.ABOUT_BUTTON.Location = new System.Drawing.Point(296, 136);
			this.ABOUT_BUTTON.Name = "ABOUT_BUTTON";
			this.ABOUT_BUTTON.Size = new System.Drawing.Size(88, 23);
			this.ABOUT_BUTTON.TabIndex = 12;
			this.ABOUT_BUTTON.Text = "バージョン情報";
			this.ABOUT_BUTTON.Click += new System.EventHandler(this.ABOUT_BUTTON_Click);
			// 
			// PathTestOptForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(400, 165);
			this.Controls.Add(this.ABOUT_BUTTON);
			this.Controls.Add(this.IntervalTextBox);
			this.Controls.Add(this.IntervalLabel);
			this.Controls.Add(this.HopTextBox);
			this.Controls.Add(this.HopLabel);
			this.Controls.Add(this.DataSizeTextBox);
			this.Controls.Add(this.DataSizeLabel);
			this.Controls.Add(this.TimeoutTextBox);
			this.Controls.Add(this.TimeoutLabel);
			this.Controls.Add(this.CANCEL_BUTTON);
			this.Controls.Add(this.OK_BUTTON);
			this.Controls.Add(this.ExeCountTextBox);
			this.Controls.Add(this.ExeCountLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "PathTestOptForm";
			this.Text = "経路テスト・コマンド・プロパティ";
			this.Load += new System.EventHandler(this.PathTestOptForm_Load);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// メインへの入り口。
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Runs this form as the main window, and the message loop ends when it closes.
			Application.Run(new PathTestOptForm());
		}

		private void OK_BUTTON_Click(object sender, System.EventArgs e)
		{
			// 入力チェック
			bool flag = true;
			// Stops at the first invalid box, so each click shows at most one error message.
			for(int i=0; i<TextBoxList.Length; i++)
			{
				if(!this.isCheck(TextBoxList[i].Text))
				{
					// 正常じゃない値がある場合は、フォームを閉じない
					flag = false;
					break;
				}
			}

			// 正常だったら登録し、フォームを閉じる
			// エラーの場合はフォームを継続
			if(flag)
			{
				// レジストリへ保存
				for(int i=0; i<this.TextBoxList.Length; i++)
				{
					// Writes run only after every box has passed validation; for example, index 1
					// stores TimeoutTextBox under PathTestTimeout.
					this.SetRegValue(RegNameList[i], this.TextBoxList[i].Text);
				}

				// フォームを閉じる
				this.Close();
			}
		}
		
		private void CANCEL_BUTTON_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		
		// レジストリの読み込み
		private string GetRegValue(string RegName)
		{
			// SwimManagerにアクセス
			this.PathTestReg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(this.Path);
			// A missing key yields an empty string, which leaves the box empty, and isCheck then
			// rejects it on OK until the user types a value.
			if(this.PathTestReg == null)
			{
				return "";
			}
			// レジストリ要素の取得
			string getValue = (string)this.PathTestReg.GetValue(RegName);
			this.PathTestReg.Close();
			return getValue;
		}

		// 入力チェック
		// # 引数
		// テキストボックスのテキスト
		// # 戻り値
		// true : 入力できる
		// false : 入力できない
		private bool isCheck(string Text)
		{
			// Empty text fails with its own message; otherwise the parse decides. For example,
			// "2147483648" parses to 2147483648.0, which is above Int32.MaxValue and is rejected,
			// while "007" passes.
			bool flag = true;
			// 空の場合は、エラーとする
			if(Text == "")
			{
				MessageBox.Show("値が入力されていない欄があります。", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				flag = false;
			}

			// 何か入力されている場合は、エラーチェックに入る
			if(flag)
			{
				// Parsing as double rather than int lets a value above 2147483647 be reported as
				// too large instead of being rejected as not a number. NumberStyles.None accepts
				// digits only, so a sign or a decimal point is rejected as not a number.
				try
				{
					// 最大値を超える場合はエラーとする
					if(Double.Parse(Text, System.Globalization.NumberStyles.None) > Int32.MaxValue)
					{
						MessageBox.Show("最大値を超えています。\n0 - 2147483647の範囲で指定してください。", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						flag = false;
					}
				}
				catch(Exception)
				{
					// Text that is not made of digits alone ends up here.
					MessageBox.Show("数字以外は指定できません。", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					flag = false;
				}
			}
			return flag;
		}

		// レジストリへの登録
		private void SetRegValue(string RegName, string RegValue)
		{
			// SwimManagerにアクセス
			this.PathTestReg = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(this.Path);
			// CreateSubKey opens the key for writing and creates it if absent. The raw text is
			// stored as a string, so leading zeros are kept.
			this.PathTestReg.SetValue(RegName, RegValue);
			this.PathTestReg.Close();
		}

		// プロパティを開いた時
		private void PathTestOptForm_Load(object sender, System.EventArgs e)
		{
			// 配列の作成
			this.TextBoxList = new TextBox[5];

			// 配列の初期化
			this.TextBoxList[0] = this.ExeCountTextBox;
			// The order must match RegNameList: queries, timeout, data size, max hop, interval.
			this.TextBoxList[1] = this.TimeoutTextBox;
			this.TextBoxList[2] = this.DataSizeTextBox;
			this.TextBoxList[3] = this.HopTextBox;
			this.TextBoxList[4] = this.IntervalTextBox;

			// 配列の分、レジストリを読み込み
			for(int i=0; i<this.TextBoxList.Length; i++)
			{
				// 値の取得
				this.TextBoxList[i].Text = this.GetRegValue(this.RegNameList[i]);
			}
		}

		private void ABOUT_BUTTON_Click(object sender, System.EventArgs e)
		{
			// Shown modally, so this form stays blocked until the AboutBox closes.
			System.Windows.Forms.Form f = new AboutBox();
			f.ShowDialog();
		}
	}
}
