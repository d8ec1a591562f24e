using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.BaseClasses.EditDriver.TagData;
using BradeVel.Drivers.LS_XGTE;
using BradeVel.Drivers.LS_XGTE.TagData;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LS_XGTE.Tests
{
	/// <summary>Does the host's part for a test: a fresh project folder, the driver and its pages.</summary>
	public class Host
	{
		public readonly string Folder = Path.Combine(Path.GetTempPath(), "ls_xgte_" + Guid.NewGuid().ToString("N"));
		public readonly BradeVel.Drivers.LS_XGTE.DriverProperty Driver = new BradeVel.Drivers.LS_XGTE.DriverProperty { MyPlcCode = 1, UseUnicode = true };

		public Host()
		{
			Directory.CreateDirectory(Folder);
			ProjectDriverAPIs.Folder = Folder;
		}

		public IDriverAPIs Settings { get { return Driver.DriverAPIs(1); } }

		/// <summary>A page as the host makes it, loaded from the stored settings.</summary>
		public T Page<T>(string group) where T : DriverControl
		{
			T page = (T)Driver.NewGUI(1, group);
			page.DoDataExchange(false);
			return page;
		}

		public static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true)[0];
		}

		/// <summary>Runs call while answer is given every modal form that opens; returns the texts they showed.</summary>
		public static ArrayList Answer(Action call, Action<Form> answer)
		{
			ArrayList seen = new ArrayList(), busy = new ArrayList();
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += delegate
			{
				// The newest modal form that no answer works on: an answer may open another.
				Form top = null;
				foreach (Form form in new ArrayList(Application.OpenForms))
					if (form.Modal && form.Visible && !busy.Contains(form)) top = form;
				if (top == null) return;
				seen.Add(top.GetType().Name + ":" + Texts(top));
				busy.Add(top);
				// Posted: Mono does not tick a timer again while its Tick handler runs.
				top.BeginInvoke((Action)delegate
				{
					try { answer(top); }
					finally { busy.Remove(top); }
				});
			};
			timer.Start();
			try { call(); }
			finally { timer.Stop(); timer.Dispose(); }
			return seen;
		}

		public static string Texts(Control control)
		{
			// Mono's message box draws its text itself.
			System.Reflection.FieldInfo message = control.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			string text = message != null ? control.Text + "|" + message.GetValue(control) : control.Text;
			foreach (Control child in control.Controls) text += "|" + Texts(child);
			return text;
		}

		/// <summary>Answers every modal form with result.</summary>
		public static ArrayList Answer(Action call, DialogResult result)
		{
			return Answer(call, form => form.DialogResult = result);
		}

		/// <summary>A tag file of the model in a node's tag data, as the chooser's New makes it.</summary>
		public LS_XGTE_TagFile NewFile(DriverTagData data, ushort model, string name)
		{
			LS_XGTESeries.Instance.SetModel(model);
			LS_XGTE_TagFile file = (LS_XGTE_TagFile)data.NewTagFileHelper();
			file.DriverAPIs = Settings;
			file.Model = model;
			file.Name = name;
			data.TagFiles[model] = file;
			return file;
		}

		/// <summary>Adds a tag through the host's TagFile.AddTagInfo.</summary>
		public static uint AddTag(LS_XGTE_TagFile file, string name, string type, string address, string scope = "")
		{
			TagInfo tag = file.NewTagInfoHelper();
			tag.Name = name;
			tag.TypeName = type;
			tag.ScopeName = scope;
			byte[] item;
			file.TagStringToAddressInfo(file.Model, address, out item, type == "BOOL");
			return file.AddTagInfo(tag, item);
		}

		public static string AddressOf(LS_XGTE_TagFile file, TagInfo tag)
		{
			string text;
			file.TAGAddressInfoToString(file.Model, (byte[])file.GetAddressInfo(tag), out text, tag.Type == 1);
			return text;
		}

		public static void Click(Control parent, string button)
		{
			Find<Button>(parent, button).PerformClick();
		}
	}

	/// <summary>A test on an XEC tag file (slot 1) of a fresh project.</summary>
	public abstract class XecTagFileTest
	{
		protected readonly Host _Host = new Host();
		protected readonly DriverTagData _Data;
		protected readonly LS_XGTE_TagFile _File;

		protected XecTagFileTest()
		{
			_Data = _Host.Driver.NewDriverTagDataHelper();
			_File = _Host.NewFile(_Data, 0x183, "Plant");
		}
	}
}
