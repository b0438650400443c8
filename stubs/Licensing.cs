// Stand-in for the runtime licensing service (namespace C1.Util.Licensing), which
// cannot be had here. It always refuses: it holds no key and reads no file, setting, environment
// variable or date, so no licence is ever found. Written only from what the split container uses.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Util.Licensing
{
	/// <summary>
	/// A runtime licence service that never finds a licence.
	/// </summary>
	public static class RuntimeLicense
	{
		/// <summary>
		/// Looks for a runtime licence for the type, finds none, says so on standard error and
		/// returns false. It does not throw; the caller goes on working unlicensed.
		/// </summary>
		public static bool ValidateRuntimeLicense(Type type, object instance)
		{
			Console.Error.WriteLine(NotLicensedMessage(type));
			return false;
		}

		/// <summary>
		/// Shows a small modal dialog saying that the owner's type is not licensed.
		/// </summary>
		public static void ShowAboutBox(Control owner)
		{
			Type type = owner != null ? owner.GetType() : null;
			using (Form form = new Form())
			using (Label label = new Label())
			using (Button ok = new Button())
			{
				form.Text = "About " + (type != null ? type.Name : "component");
				form.FormBorderStyle = FormBorderStyle.FixedDialog;
				form.StartPosition = owner != null ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
				form.MinimizeBox = false;
				form.MaximizeBox = false;
				form.ShowInTaskbar = false;
				form.ClientSize = new Size(360, 110);

				label.Text = NotLicensedMessage(type);
				label.SetBounds(12, 12, 336, 50);

				ok.Text = "OK";
				ok.DialogResult = DialogResult.OK;
				ok.SetBounds(273, 75, 75, 23);
				ok.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;

				form.Controls.Add(label);
				form.Controls.Add(ok);
				form.AcceptButton = ok;
				form.CancelButton = ok;

				form.ShowDialog(owner);
			}
		}

		private static string NotLicensedMessage(Type type)
		{
			return "No runtime license was found for " + (type != null ? type.FullName : "(unknown type)") + "; it is not licensed.";
		}
	}
}
