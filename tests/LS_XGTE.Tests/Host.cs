using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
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
			ArrayList seen = new ArrayList();
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += delegate
			{
				foreach (Form form in new ArrayList(Application.OpenForms))
					if (form.Modal && form.Visible)
					{
						seen.Add(form.GetType().Name + ":" + Texts(form));
						answer(form);
					}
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

		public static void Click(Control parent, string button)
		{
			Find<Button>(parent, button).PerformClick();
		}
	}
}
