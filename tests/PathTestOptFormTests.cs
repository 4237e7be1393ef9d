/*
 * These tests drive the real options form: they show it, fill its boxes, press its buttons, then
 * read the values back from the registry. The static constructor points Mono's registry at a new
 * temp directory before any registry access, then reads the form's private Path field to find the
 * key. Each test's constructor deletes that key, and Dispose closes every form left open. Click
 * uses a timer to catch the modal dialogs a button opens.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using PathTestOpt;
using Xunit;

namespace PathTestOpt.Tests
{
	// 実際のフォームを表示し、ボタンを押して、レジストリを確認する
	public class PathTestOptFormTests : IDisposable
	{
		/// <summary>
		/// These arrays run in parallel: box i is saved under RegNames[i], and Valid[i] is an
		/// accepted value for it.
		/// </summary>
		static readonly string[] BoxNames = { "ExeCountTextBox", "TimeoutTextBox", "DataSizeTextBox", "HopTextBox", "IntervalTextBox" };
		static readonly string[] RegNames = { "PathTestQueries", "PathTestTimeout", "PathTestDataSize", "PathTestMaxHop", "PathTestInterval" };
		static readonly string[] Valid = { "3", "20", "64", "30", "1000" };

		// フォームが使うレジストリのパス
		static readonly string KeyPath;

		// Mono のレジストリを一時フォルダへ向ける (最初のレジストリ操作より前)
		static PathTestOptFormTests()
		{
			string dir = Path.Combine(Path.GetTempPath(), "PathTestOptTests-" + Guid.NewGuid());
			Directory.CreateDirectory(dir);
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", dir);
			// The form is built only after the environment variable is set, so its registry access
			// already uses the temp directory.
			KeyPath = (string)typeof(PathTestOptForm)
				.GetField("Path", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(new PathTestOptForm());
		}

		public PathTestOptFormTests()
		{
			// With false, no exception is thrown when the key is missing.
			Registry.LocalMachine.DeleteSubKeyTree(KeyPath, false);
		}

		public void Dispose()
		{
			// ToList takes a copy first, because disposing a form removes it from
			// Application.OpenForms.
			foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
				f.Dispose();
		}

		static PathTestOptForm ShowForm()
		{
			PathTestOptForm form = new PathTestOptForm();
			form.Show();
			return form;
		}

		static void Fill(Form form, string[] values)
		{
			// Each box must be a direct child of the form, since lookup is by name in
			// form.Controls.
			for (int i = 0; i < BoxNames.Length; i++)
				form.Controls[BoxNames[i]].Text = values[i];
		}

		static string[] Boxes(Form form)
		{
			return BoxNames.Select(n => form.Controls[n].Text).ToArray();
		}

		static object Saved(string name)
		{
			// Null means the key or the value is absent, which the tests treat as "not saved".
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(KeyPath))
				return key == null ? null : key.GetValue(name);
		}

		// ボタンを押し、開いたモーダル画面を onDialog に渡す
		static List<Form> Click(Form form, string button, Action<Form> onDialog)
		{
			List<Form> dialogs = new List<Form>();
			// PerformClick blocks while a modal dialog runs its own message loop, and that loop
			// still delivers these UI-thread ticks. If no dialog opens, the click returns before
			// any tick and the list is empty.
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += (s, e) =>
			{
				foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
				{
					// Checking the list stops a dialog that is still open at a later tick from
					// being handled twice.
					if (f.Modal && !dialogs.Contains(f))
					{
						dialogs.Add(f);
						onDialog(f);
					}
				}
			};
			timer.Start();
			((Button)form.Controls[button]).PerformClick();
			timer.Stop();
			timer.Dispose();
			return dialogs;
		}

		[Fact]
		public void Load_FillsBoxesFromRegistry_AndLeavesThemEmptyWithoutKey()
		{
			Assert.Equal(new[] { "", "", "", "", "" }, Boxes(ShowForm()));

			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(KeyPath))
				for (int i = 0; i < RegNames.Length; i++)
					key.SetValue(RegNames[i], Valid[i]);

			Assert.Equal(Valid, Boxes(ShowForm()));
		}

		[Fact]
		public void Ok_SavesEveryBoxAsStringAndCloses()
		{
			PathTestOptForm form = ShowForm();
			Fill(form, Valid);

			// An empty list shows that valid input raised no message box.
			Assert.Empty(Click(form, "OK_BUTTON", f => f.Close()));

			Assert.False(form.Visible);
			for (int i = 0; i < RegNames.Length; i++)
				Assert.Equal(Valid[i], Saved(RegNames[i]));
			// A fresh form reading the same values confirms the values were saved and can be
			// loaded again.
			Assert.Equal(Valid, Boxes(ShowForm()));
		}

		[Fact]
		public void Cancel_ClosesWithoutSaving()
		{
			PathTestOptForm form = ShowForm();
			Fill(form, Valid);

			((Button)form.Controls["CANCEL_BUTTON"]).PerformClick();

			Assert.False(form.Visible);
			Assert.Null(Saved(RegNames[0]));
		}

		[Theory]
		[InlineData("")]
		[InlineData("abc")]
		[InlineData("2147483648")]
		[InlineData("-1")]
		[InlineData("1.5")]
		public void Ok_WithBadBox_ShowsOneMessage_SavesNothing_AndStaysOpen(string bad)
		{
			PathTestOptForm form = ShowForm();
			// 2 つ目と 4 つ目の欄が不正でも、メッセージは最初の 1 つだけ
			string[] values = (string[])Valid.Clone();
			values[1] = bad;
			values[3] = bad;
			Fill(form, values);

			List<Form> dialogs = Click(form, "OK_BUTTON", f => f.Close());

			// With both the timeout box and the hop box bad, only one message appears.
			Assert.Single(dialogs);
			Assert.True(form.Visible);
			foreach (string name in RegNames)
				Assert.Null(Saved(name));
		}

		[Fact]
		public void About_ShowsAssemblyVersion_AndOkClosesIt()
		{
			PathTestOptForm form = ShowForm();
			Fill(form, Valid);
			string shown = null;

			List<Form> dialogs = Click(form, "ABOUT_BUTTON", f =>
			{
				// The text of every top-level control is joined into one string, so the name and
				// version can be found in it.
				shown = string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text));
				((Button)f.Controls["OK_BUTTON"]).PerformClick();
			});

			Assert.IsType<AboutBox>(Assert.Single(dialogs));
			Assert.Contains(typeof(PathTestOptForm).Assembly.GetName().Version.ToString(), shown);
			Assert.Contains(typeof(PathTestOptForm).Assembly.GetName().Name, shown);
			Assert.True(form.Visible);
			Assert.Equal(Valid, Boxes(form));
		}
	}
}
