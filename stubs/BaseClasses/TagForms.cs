// Stand-in for the host editor's driver SDK: the dialogs of the tag-file editor.
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using Win = System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver.TagData.Control;

namespace BradeVel.BaseClasses.EditDriver.TagData.Form
{
	/// <summary>A dialog with an OK/Cancel panel at its foot.</summary>
	public class OKCancelForm : Win.Form
	{
		protected Win.Panel _pnlOKCancel = new Win.Panel { Dock = Win.DockStyle.Bottom, Height = 40 };
		protected internal Win.Button _OKButton = new Win.Button { Name = "_OKButton", Text = "OK", Location = new Point(8, 8) };
		protected Win.Button _CancelButton = new Win.Button { Name = "_CancelButton", Text = "Cancel", Location = new Point(88, 8), DialogResult = Win.DialogResult.Cancel };

		public OKCancelForm()
		{
			_pnlOKCancel.Controls.AddRange(new Win.Control[] { _OKButton, _CancelButton });
			Controls.Add(_pnlOKCancel);
			CancelButton = _CancelButton;
			StartPosition = Win.FormStartPosition.CenterParent;
			_OKButton.Click += delegate { if (OnOK()) { DialogResult = Win.DialogResult.OK; Close(); } };
		}

		/// <summary>The OK button's work; false keeps the dialog open.</summary>
		protected virtual bool OnOK() { return true; }

		protected void ShowMessage(string text)
		{
			Win.MessageBox.Show(this, text, Text, Win.MessageBoxButtons.OK, Win.MessageBoxIcon.Warning);
		}
	}

	public class TagMainInfoForm : OKCancelForm
	{
		private TagMainInfoControl _Body;
		private TagFile _TagFile;

		public TagMainInfoForm()
		{
			Size = new Size(720, 520);
		}

		protected virtual TagMainInfoControl NewTagMainInfoControl() { return new TagMainInfoControl(); }

		public void Initialize(IDriverProperty dp, DriverTagData DrvTagData, TagFile File, UsingTagInfomation usingTagInfo)
		{
			_TagFile = File;
			_Body = NewTagMainInfoControl();
			_Body.Dock = Win.DockStyle.Fill;
			Controls.Add(_Body);
			_Body.BringToFront();
			_Body.Initialize(dp, DrvTagData, File, usingTagInfo);
		}

		protected override bool OnOK()
		{
			string name = _Body._TagDataNameTxt.Text;
			if (!_TagFile.IsValidName(name))
			{
				ShowMessage(TagDef.GetString("MSG_TAGDATA_NAME_INVALID"));
				return false;
			}
			if (name != _TagFile.Name) { _TagFile.Name = name; _TagFile.Modified = true; }
			return true;
		}
	}

	public class EditTagForm : OKCancelForm
	{
		private EditTagControl _Body;

		public EditTagForm()
		{
			Size = new Size(420, 320);
		}

		protected virtual EditTagControl NewEditTagControl() { return new EditTagControl(); }

		public void Initialize(TagFile tagFile, TagInfo tagInfo, IDriverAPIs DrvAPIs, bool EditMode)
		{
			_Body = NewEditTagControl();
			_Body.Dock = Win.DockStyle.Fill;
			Controls.Add(_Body);
			_Body.BringToFront();
			_Body.Initialize(tagFile, tagInfo, DrvAPIs, EditMode);
		}

		protected override bool OnOK() { return _Body.Apply(); }
	}

	/// <summary>Reads a file of tags through the driver's analysis and imports what it gives.</summary>
	public class TagImportForm : OKCancelForm
	{
		protected TagFile _TagFile;
		protected internal Win.TextBox _PathText = new Win.TextBox { Name = "_PathText", Location = new Point(8, 10), Width = 300 };
		private readonly Win.Button _BrowseButton = new Win.Button { Text = "Browse...", Location = new Point(316, 8) };
		protected internal Win.ListBox _LogList = new Win.ListBox { Name = "_LogList", Location = new Point(8, 40), Size = new Size(384, 200) };

		public TagImportForm()
		{
			Text = "Import tags";
			Size = new Size(420, 330);
			Controls.AddRange(new Win.Control[] { _PathText, _BrowseButton, _LogList });
			_BrowseButton.Click += delegate
			{
				using (Win.OpenFileDialog dialog = new Win.OpenFileDialog { Filter = GetFileFilter() })
					if (dialog.ShowDialog(this) == Win.DialogResult.OK) _PathText.Text = dialog.FileName;
			};
		}

		public void Initialize(TagFile tagFile)
		{
			_TagFile = tagFile;
		}

		protected virtual string GetFileFilter() { return "All files (*.*)|*.*"; }

		/// <summary>The driver's analysis of the file: the lists to import and its log; null refuses the file.</summary>
		protected virtual ImportLog AnalyzeFile(string path, out ArrayList DataTypes, out ArrayList Tags, out ArrayList Scopes, out ArrayList AddrInfos)
		{
			DataTypes = Tags = Scopes = AddrInfos = new ArrayList();
			return null;
		}

		/// <summary>Analyzes, shows the log and imports; the dialog stays open on the log.</summary>
		protected override bool OnOK()
		{
			ArrayList dataTypes, tags, scopes, addrInfos;
			ImportLog log = AnalyzeFile(_PathText.Text, out dataTypes, out tags, out scopes, out addrInfos);
			_LogList.Items.Clear();
			if (log == null) return false;
			_LogList.Items.AddRange(log[ImportLog.DataKind.Tag].Entries.ToArray());
			if (log.FatalError != 0) return false;
			int count = _TagFile.ImportTagData(dataTypes, tags, scopes, addrInfos);
			_LogList.Items.Add(string.Format("{0} tags imported.", count));
			_OKButton.Enabled = false;
			_CancelButton.Text = "Close";
			return false;
		}
	}

	public class TagDataConfirmForm : Win.Form
	{
		public enum TagDataDialogResult { UNDEFINED, YES, YESALL, NO, NOALL }

		public TagDataDialogResult DlgResult = TagDataDialogResult.UNDEFINED;

		public TagDataConfirmForm(string caption, string message, Icon icon)
		{
			Text = caption;
			Size = new Size(420, 160);
			Icon = icon;
			StartPosition = Win.FormStartPosition.CenterParent;
			Controls.Add(new Win.Label { Text = message, Location = new Point(8, 8), Size = new Size(390, 60) });
			string[] texts = { "Yes", "Yes to all", "No", "No to all" };
			for (int i = 0; i < texts.Length; i++)
			{
				TagDataDialogResult result = (TagDataDialogResult)(i + 1);
				Win.Button button = new Win.Button { Name = "_" + result + "Button", Text = texts[i], Location = new Point(8 + i * 96, 76), Width = 88 };
				button.Click += delegate { DlgResult = result; DialogResult = Win.DialogResult.OK; Close(); };
				Controls.Add(button);
			}
		}
	}

	public class TagDataProgressForm : Win.Form
	{
		private ICounterOwner _Owner;
		private readonly Win.Label _Count = new Win.Label { Location = new Point(8, 8), AutoSize = true };

		public TagDataProgressForm()
		{
			Text = "Progress";
			Size = new Size(240, 80);
			Controls.Add(_Count);
		}

		public void SetCounterOwner(ICounterOwner owner) { _Owner = owner; }

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			_Count.Text = _Owner.Counter.Count.ToString();
		}
	}
}
