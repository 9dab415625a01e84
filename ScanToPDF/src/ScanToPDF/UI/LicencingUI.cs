/*
 * Shows modal message boxes and OK/Cancel or Yes/No questions for the licensing code. It maps the
 * plugin's MessageBoxType to a Windows Forms icon and uses the product name when no caption is
 * given. The overloads without a window handle pass Win32WindowHandle as the owner, so set it
 * before calling if the box must be parented. When the core is silent nothing is shown, and
 * questions return a fixed answer.
 */
using System.Windows.Forms;

using ScanToPDF.Core;

namespace ScanToPDF.UI
{
	public class LicencingUI : ScanToPDFUIBase
	{
		/// <summary>
		/// Owner window for the overloads that take no handle; null leaves the box unowned.
		/// </summary>
		public IWin32Window Win32WindowHandle { get; set; }

		public LicencingUI(ScanToPDFCore scanToPDFCore) : base(scanToPDFCore)
		{
			Win32WindowHandle = null;
		}

		public override void MessageBox(ScanToPDF.Plugin.MessageBoxType messageBoxType, string message, string caption)
		{
			MessageBox(Win32WindowHandle, messageBoxType, message, caption);
		}

		public void MessageBox(IWin32Window windowHandle, ScanToPDF.Plugin.MessageBoxType messageBoxType, string message, string caption)
		{
			if (!scanToPDFCore.Silent)
			{
				MessageBoxIcon icon = MessageBoxIcon.None;
				// Information maps to Asterisk and Critical to Hand; any other value gets the
				// question icon.
				switch (messageBoxType)
				{
					case ScanToPDF.Plugin.MessageBoxType.Question:
						icon = MessageBoxIcon.Question;
						break;
					case ScanToPDF.Plugin.MessageBoxType.Information:
						icon = MessageBoxIcon.Asterisk;
						break;
					case ScanToPDF.Plugin.MessageBoxType.Warning:
						icon = MessageBoxIcon.Exclamation;
						break;
					case ScanToPDF.Plugin.MessageBoxType.Critical:
						icon = MessageBoxIcon.Hand;
						break;
					default:
						icon = MessageBoxIcon.Question;
						break;
				}

				if (string.IsNullOrEmpty(caption))
				{
					caption = scanToPDFCore.VallatorProductName;
				}

				ExecuteUIAction(() =>
				{
					System.Windows.Forms.MessageBox.Show(windowHandle, message, caption, MessageBoxButtons.OK, icon);
				});
			}
		}

		/// <summary>
		/// Is used to offer Yes/No question (useYesNo is TRUE) or ok/cancel question (useYesNo is FALSE)
		/// </summary>
		public override bool MessageBoxQuestion(ScanToPDF.Plugin.MessageBoxType messageBoxType, string question, string caption, bool useYesNo, bool defaultToYes)
		{
			return MessageBoxQuestion(Win32WindowHandle, messageBoxType, question, caption, useYesNo, defaultToYes);
		}

		public bool MessageBoxQuestion(IWin32Window windowHandle, ScanToPDF.Plugin.MessageBoxType messageBoxType, string question, string caption, bool useYesNo, bool defaultToYes)
		{
			// Starting at Yes fixes the silent answer: with useYesNo true, Yes equals Yes and the
			// method returns true; with useYesNo false, Yes is not OK and it returns false.
			DialogResult res = DialogResult.Yes;
			if (!scanToPDFCore.Silent)
			{
				MessageBoxIcon icon = MessageBoxIcon.Question;
				switch (messageBoxType)
				{
					case ScanToPDF.Plugin.MessageBoxType.Question:
						icon = MessageBoxIcon.Question;
						break;
					case ScanToPDF.Plugin.MessageBoxType.Information:
						icon = MessageBoxIcon.Asterisk;
						break;
					case ScanToPDF.Plugin.MessageBoxType.Warning:
						icon = MessageBoxIcon.Exclamation;
						break;
					case ScanToPDF.Plugin.MessageBoxType.Critical:
						icon = MessageBoxIcon.Hand;
						break;
					default:
						icon = MessageBoxIcon.Question;
						break;
				}

				MessageBoxButtons messageBoxButtons = useYesNo ? MessageBoxButtons.YesNo : MessageBoxButtons.OKCancel;

				if (string.IsNullOrEmpty(caption))
				{
					caption = scanToPDFCore.VallatorProductName;
				}

				// Off the UI thread the box is shown through Invoke, which runs the delegate and
				// sets res before Invoke returns.
				if (InvokeRequired)
				{
					Invoke(new MethodInvoker(delegate ()
					{
						// Button1 is Yes or OK, so defaultToYes makes the affirmative button the
						// default.
						res = System.Windows.Forms.MessageBox.Show(windowHandle, question, caption, messageBoxButtons, icon, defaultToYes ? MessageBoxDefaultButton.Button1 : MessageBoxDefaultButton.Button2);
					}));
				}
				else
					res = System.Windows.Forms.MessageBox.Show(windowHandle, question, caption, messageBoxButtons, icon, defaultToYes ? MessageBoxDefaultButton.Button1 : MessageBoxDefaultButton.Button2);
			}
			return res == (useYesNo ? DialogResult.Yes : DialogResult.OK);
		}
	}
}
