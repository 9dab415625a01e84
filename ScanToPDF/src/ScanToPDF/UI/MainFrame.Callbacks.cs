/*
 * Implements the main window's callback side. It asks modal questions and reduces the answer to
 * -1, 0 or +1, and it drives the status-strip progress bar and message from PDFProgressEventArgs
 * for PDF building, recognition and plug-in waits. It also applies the command-line switches,
 * loads embedded resources and image lists, hosts floating forms inside a chosen area of the
 * window, and builds the licence warning text. Most members rely on scanToPDFCore for localised
 * strings, settings and silent mode. The FloatingObjects map is filled by AttachFloatingObject and
 * read by DetachFloatingObject, so detaching works only for objects attached here.
 */
using System;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;

using Vallator.Core.Localisation;
using Vallator.Gui;
using Vallator.Gui.PictureViewer;
using Vallator.Core.CommandLine;
using Vallator.Core;
using Vallator.Utility;

using ScanToPDF.Core;
using ScanToPDF.Plugin;

namespace ScanToPDF.UI
{
	public sealed partial class MainFrame : Form, IScanToPDFUI, ILocalisable, IScanToPDFBatchView, IScanToPDFPlugIn, IResourceSupplier
	{
		#region Events raised for UI Callback

		/// <summary>
		/// Display a simple message box
		/// </summary>
		/// <returns>-1 = cancel, 0 = no, 1 = yes</returns>
		public int MessageBoxQuestion(IWin32Window windowHandle, MessageBoxType messageBoxType, string question, string caption, MessageBoxButtonType messageBoxButtons, bool defaultToYes)
		{
			// Stays 0 when the form is already disposed, so a closed window answers every question
			// with "no".
			int iResult = 0;

			if (IsDisposed)
			{
				return iResult;
			}

			// The button that counts as the positive answer for each button set: OK, Yes, or
			// Retry. Any answer equal to it maps to +1 below.
			DialogResult defaultButtonResult = DialogResult.OK;
			switch (messageBoxButtons)
			{
				case MessageBoxButtonType.OK:
					break;
				case MessageBoxButtonType.YesNoCancel:
				case MessageBoxButtonType.YesNo:
					defaultButtonResult = DialogResult.Yes;
					break;
				case MessageBoxButtonType.RetryCancel:
					defaultButtonResult = DialogResult.Retry;
					break;
				default:
					defaultButtonResult = DialogResult.OK;
					break;
			}
			// Starts as the positive answer, so in silent mode, where no box is shown, the method
			// returns +1.
			DialogResult eResult = defaultButtonResult;

			if (!scanToPDFCore.Silent)
			{
				// Icon
				MessageBoxIcon messageBoxIcon = MessageBoxIcon.Question;
				switch (messageBoxType)
				{
					case MessageBoxType.Question:
						messageBoxIcon = MessageBoxIcon.Question;
						break;
					case MessageBoxType.Information:
						messageBoxIcon = MessageBoxIcon.Asterisk;
						break;
					case MessageBoxType.Warning:
					case MessageBoxType.AlertRetryAbort:
						messageBoxIcon = MessageBoxIcon.Exclamation;
						break;
					case MessageBoxType.Error:
						messageBoxIcon = MessageBoxIcon.Hand;
						break;

					default:
						messageBoxIcon = MessageBoxIcon.Question;
						break;
				}

				// The caption of the message box
				if (string.IsNullOrEmpty(caption))
				{
					caption = scanToPDFCore.VallatorProductName;
				}

				// Set the buttons
				MessageBoxButtons buttons = (MessageBoxButtons)messageBoxButtons;

				// Eco mode is switched off for the time the box is open and switched back on after
				// it closes.
				ToggleEcoMode(false, false);

				ExecuteUIAction(delegate()
				{
					// Show message box.
					eResult = System.Windows.Forms.MessageBox.Show(
						this,
						question,
						caption,
						buttons,
						messageBoxIcon,
						defaultToYes ? MessageBoxDefaultButton.Button1 : MessageBoxDefaultButton.Button2);
				});

				ToggleEcoMode(true, false);
			}

			// Provide common return values
			if (eResult == defaultButtonResult)
			{
				iResult = +1;
			}
			else if ((eResult == DialogResult.Cancel) || (eResult == DialogResult.Abort))
			{
				iResult = -1;
			}
			else
			{
				iResult = 0;
			}
			return iResult;
		}

		#region EventHandlers to delegates

		/// <summary>
		/// Update user interface elememts that show PDF progress
		/// </summary>
		/// <param name="sender">The object sending the message.</param>
		/// <param name="e">An <see cref="PDFProgressEventArgs"/> that contains the event data.</param>
		private void PDFBuildProgress(object sender, PDFProgressEventArgs e)
		{
			string strText = string.Empty;
			switch (e.Action)
			{
				case PDFProgressEventArgs.ActionType.Start:
					// Start, Advance and Update all reset the bar to the sender's range and
					// position. An empty message falls back to the "StatusBar.DocumentBuild"
					// resource, which is formatted with the percentage and "PDF".
					InitializeProgressBar(200, e.minValue, e.maxValue, e.step, e.currentValue);
					if (string.IsNullOrEmpty(e.Message))
					{ e.Message = "StatusBar.DocumentBuild"; }
					SetStatusBarMessage(scanToPDFCore.Localiser.ResourceString(e.Message, e.percent, "PDF"));
					break;

				case PDFProgressEventArgs.ActionType.Advance:
					InitializeProgressBar(200, e.minValue, e.maxValue, e.step, e.currentValue);
					// Repaints the bar and pumps pending window messages, so the status strip
					// updates while the build keeps running on this thread.
					statusStripProgressBar.ProgressBar.Refresh();
					Application.DoEvents();
					if (string.IsNullOrEmpty(e.Message))
					{ e.Message = "StatusBar.DocumentBuild"; }
					SetStatusBarMessage(scanToPDFCore.Localiser.ResourceString(e.Message, e.percent, "PDF"));
					break;

				case PDFProgressEventArgs.ActionType.Update:
					InitializeProgressBar(200, e.minValue, e.maxValue, e.step, e.currentValue);
					if (string.IsNullOrEmpty(e.Message))
					{ e.Message = "StatusBar.DocumentBuild"; }
					SetStatusBarMessage(scanToPDFCore.Localiser.ResourceString(e.Message, e.percent, "PDF"));
					break;

				case PDFProgressEventArgs.ActionType.Finish:
					ClearProgressBar();
					ClearStatusMessages();
					SetStatusBarMessage(string.Empty);
					break;

				case PDFProgressEventArgs.ActionType.GetPassword:
					// The password is written back into the event arguments, which is how the
					// sender receives it.
					e.Password = GetPDFPassword(e);
					break;

				case PDFProgressEventArgs.ActionType.WriteError:
					strText = scanToPDFCore.Localiser.ResourceString("Error.PDFWrite", e.FileName, e.Exception.Message, string.Empty);
					MessageBox(MessageBoxType.Error, strText);
					break;

				case PDFProgressEventArgs.ActionType.AppendError:
					string strReadOnlyMessageRelevance = string.Empty;
					// A read-only target adds an extra localised hint as the last argument of the
					// append error text.
					if ((File.GetAttributes(e.FileName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
					{
						strReadOnlyMessageRelevance = scanToPDFCore.Localiser.ResourceString("Error.PDFWrite.ReadOnly");
					}

					strText = scanToPDFCore.Localiser.ResourceString("Error.PDFAppend", e.FileName, e.Exception.Message, strReadOnlyMessageRelevance);
					MessageBox(MessageBoxType.Error, strText);
					break;

				case PDFProgressEventArgs.ActionType.ProtectionError:
					strText = scanToPDFCore.Localiser.ResourceString("Error.PDFProtection", e.FileName);
					MessageBox(MessageBoxType.Error, strText);
					break;

				case PDFProgressEventArgs.ActionType.PDFASaveFormatStandardsError:
					if ((e != null) && (e.Exception != null))
					{
						// The error is shown only when the exception message has a non-empty
						// translation. Otherwise nothing is displayed.
						var translatedMessage = e.TranslateExceptionMessage();
						if (!string.IsNullOrEmpty(translatedMessage))
						{
							strText = scanToPDFCore.Localiser.ResourceString("Error.PDFWrite.PDFA", e.FileName, e.Exception.Message, e.PDFDocumentSaveFormat, translatedMessage);
							MessageBox(MessageBoxType.Error, strText);
						}
					}
					break;
			}
		}

		/// <summary>
		/// Progress of the recognition of the captured pages: the bar shows the pages done of those queued, and goes
		/// when they are all done.
		/// </summary>
		private void OCRProgress(object sender, PDFProgressEventArgs e)
		{
			// Ends on End or once the count reaches the maximum. For example, with maxValue 5 and
			// currentValue 5, the bar and message are cleared and the bar is not redrawn.
			if (e.Action == PDFProgressEventArgs.ActionType.End || e.currentValue >= e.maxValue)
			{
				ClearProgressBar();
				SetStatusBarMessage(string.Empty);
				return;
			}
			InitializeProgressBar(200, e.minValue, e.maxValue, e.step, e.currentValue);
			// The message is a format string taking the done count and the total. For example,
			// "Page {0} of {1}" with 2 and 5 gives "Page 2 of 5".
			SetStatusBarMessage(string.Format(e.Message ?? string.Empty, e.currentValue, e.maxValue));
		}

		private void PlugInWaitUntilIdleProgress(object sender, PDFProgressEventArgs e)
		{
			if (scanToPDFCore.TraceSwitch.TraceVerbose)
			{ WriteLogMessage(string.Format("PlugInWaitUntilIdleProgress delegate callback ...{0}", e.Action)); }

			switch (e.Action)
			{
				case PDFProgressEventArgs.ActionType.Advance:
					// Maximum is set before Value, because a ProgressBar rejects a Value above its
					// current Maximum.
					statusStripProgressBar.Maximum = e.maxValue;
					statusStripProgressBar.Value = e.currentValue;
					SetProgressMessage(e);
					break;
				case PDFProgressEventArgs.ActionType.Start:
					InitializeProgressBar(200, e.minValue, e.maxValue, e.step, e.currentValue);
					SetProgressMessage(e);
					break;
				case PDFProgressEventArgs.ActionType.Update:
					InitializeProgressBar(200, e.minValue, e.maxValue, e.step, e.currentValue);
					SetProgressMessage(e);
					break;
				case PDFProgressEventArgs.ActionType.Finish:
					ClearProgressBar();
					ClearStatusMessages();
					SetStatusBarMessage(string.Empty);
					break;
			}
		}

		/// <summary>
		/// Formats the message with the percentage, for example "{0}% done" with 40 gives "40%
		/// done". An empty message leaves the status bar unchanged.
		/// </summary>
		private void SetProgressMessage(PDFProgressEventArgs e)
		{
			// Update MessageBox.
			string strMessage = e.Message;
			if (!string.IsNullOrEmpty(strMessage))
			{
				try
				{
					// If the message is not a valid format string for one argument, the exception
					// is swallowed and the raw text is shown instead.
					strMessage = string.Format(e.Message, e.percent);
				}
				catch { }
				SetStatusBarMessage(strMessage);
			}
		}

		internal void AttemptRestart(EventHandler preRestartAction)
		{
			// Runs only when not used through the API. The user must answer Yes, which is the
			// default button, before anything happens.
			if (!scanToPDFCore.IsAPI)
			{
				if (MessageBoxQuestion(MessageBoxType.Question,
					scanToPDFCore.Localiser.ResourceString("Warning.RestartApplication", scanToPDFCore.VallatorProductName),
						null, MessageBoxButtonType.YesNo, true) > 0)
				{
					if (preRestartAction != null)
					{
						// The caller's action runs before the exit request, so any work it does
						// happens before the restart.
						ThreadHelper.CallDelegate(preRestartAction, this, null);
					}

					scanToPDFCore.ExitApplication(TerminationMode.Restart);
				}
			}
		}

		#endregion

		#endregion

		public void WriteLogMessage(string msg)
		{
			scanToPDFCore.WriteLine(msg);
		}

		#region IScanToPDFPlugIn Members

		/// <summary>
		/// The fixed name under which the main window registers itself as a plug-in.
		/// </summary>
		string IScanToPDFPlugIn.Name { get { return "ScanToPDFUI"; } }

		/// <summary>
		///  Called to initialise the plug-in
		/// </summary>
		/// <param name="sender">The object sending the message.</param>
		/// <param name="plugInLoadEventArgs">Initialisation data</param>
		void IScanToPDFPlugIn.Load(Object sender, PlugInLoadEventArgs plugInLoadEventArgs)
		{
		}

		/// <summary>
		/// Called before the plug-in is to be unloaded
		/// </summary>
		/// <param name="sender">The object sending the message.</param>
		/// <param name="plugInLoadEventArgs">Initialisation data</param>
		void IScanToPDFPlugIn.Unload(Object sender, PlugInUnloadEventArgs plugInLoadEventArgs)
		{
		}

		#endregion

		#region IResourceSupplier Members

		/// <summary>
		/// Supplies the requested resource.s
		/// </summary>
		public bool SupplyResource(ResourceTypes resourceType, string resourceKey, out object result)
		{
			result = null;

			Assembly a = Assembly.GetExecutingAssembly();
			// The resource name is the namespace, then "Resources", then the key. For example, key
			// "Logo.png" becomes "<Namespace>.Resources.Logo.png".
			string resourceName = string.Format("{0}.Resources.{1}", Namespace, resourceKey);
			try
			{
				// A resource type not listed leaves result null, and so does any exception while
				// loading, so the method returns false.
				switch (resourceType)
				{
					case ResourceTypes.BinaryData:
						result = a.GetManifestResourceStream(resourceName);
						break;
					case ResourceTypes.Icon:
						result = ResourceHelper.LoadIcon(a, resourceName);
						break;
					case ResourceTypes.Image:
						result = ResourceHelper.GetManifestResourceStream(a, null, resourceName);
						break;
					case ResourceTypes.Sprite:
						result = ResourceHelper.LoadBitmap(a, resourceName);
						break;
					default:
						break;
				}
			}
			catch { }
			return result != null;
		}

		/// <summary>
		/// Supplies the requested image list based on naming convention rules.
		/// http://msdn.microsoft.com/en-us/library/windows/desktop/dd743866%28v=vs.85%29.aspx
		/// </summary>
		/// <param name="folder">Name of the folder.</param>
		/// <param name="resourceEnumType">Enum type of the resource.</param>
		/// <param name="size">The size.</param>
		/// <param name="result">List of resources to return</param>
		/// <returns><c>true</c> if resource found, otherwise <c>false</c></returns>
		public bool SupplyImageList(string folder, Type resourceEnumType, Size size, out List<Image> result)
		{
			bool bResult = false;
			result = null;

			Assembly a = Assembly.GetExecutingAssembly();
			// The "{0}" is passed in as an argument so it survives as a placeholder for the icon
			// name. For folder "Toolbar" at 16x16 the template is
			// "<Namespace>.Resources.Toolbar16x16.{0}-16x16.png".
			string baseFileName = string.Format("{0}.Resources.{1}{2}x{3}.{4}-{2}x{3}.png",
				Namespace, folder, size.Width, size.Height, "{0}");

			string[] iconNames = Enum.GetNames(resourceEnumType);
			foreach (string iconName in iconNames)
			{
				// Names without a matching bitmap are skipped, so list positions need not match
				// enum positions. If none is found, result stays null and the method returns
				// false.
				Bitmap image = ResourceHelper.LoadBitmap(a, string.Format(baseFileName, iconName));
				if (image != null)
				{
					if (result == null)
					{ result = new List<Image>(); }
					result.Add(image);
					bResult = true;
				}
			}
			return bResult;
		}
		#endregion

		#region CommandLine Switches

		/// <summary>
		/// The big one - this is where I define all my command line switches
		/// </summary>
		public void ProcessCommandLineArguments(CommandLineArguments commandLineArguments)
		{
			// Only these three switches are read. Each value is looked up by name and handled by
			// the overload taking a string.
			string[] switches = new string[] { "windowstate", "twainui", "hidebutton" };
			if (commandLineArguments != null)
			{
				foreach (string switchStr in switches)
				{
					ProcessCommandLineArgument(switchStr, commandLineArguments[switchStr]);
				}
			}
		}

		public bool ProcessCommandLineArgument(string switchStr, CommandLineArguments commandLineArguments)
		{
			return commandLineArguments != null ? ProcessCommandLineArgument(switchStr, commandLineArguments[switchStr]) : false;
		}

		public bool ProcessCommandLineArgument(string switchStr, string switchValue)
		{
			// Returns false only for an unknown switch name. A known switch with an empty value
			// does nothing and still returns true.
			switch (switchStr)
			{
				case "windowstate":
					if (!string.IsNullOrEmpty(switchValue))
					{
						object result;
						ExecuteCommand(UICommand.WindowStateShow, out result, switchValue);
					}
					break;
				case "twainui":
					if (!string.IsNullOrEmpty(switchValue))
					{
						DeviceUI = GetStartDeviceUI(switchValue);
						RefreshDeviceUIIcon();
					}
					break;
				case "hidebutton":
					if (!string.IsNullOrEmpty(switchValue))
					{
						// The value is a semicolon-separated list. For example, "scan;save" hides
						// and disables both of those toolbar buttons.
						string[] hideIconCommandlineArguments = switchValue.Split(';');
						foreach (string hideIconCommandlineArgument in hideIconCommandlineArguments)
						{
							ShowToolBarButton(hideIconCommandlineArgument, false);
							EnableToolBarButton(hideIconCommandlineArgument, false);
						}
					}
					break;
				default:
					return false;
			}
			return true;
		}

		/// <summary>
		/// "0" gives false and "1" gives true. Any other value takes the saved ShowDeviceUI
		/// setting, and if reading that throws, the result stays true.
		/// </summary>
		private bool GetStartDeviceUI(string switchValue)
		{
			bool bResult = true;

			if (switchValue == null) switchValue = string.Empty;
			try
			{
				if (switchValue == "0")
				{
					bResult = false;
				}
				else if (switchValue == "1")
				{
					bResult = true;
				}
				else
				{
					bResult = scanToPDFCore.CoreSettings.CaptureDeviceSettings.ShowDeviceUI;
				}
			}
			catch { }
			return bResult;
		}

		#endregion

		#region Floating Object Handling

		/// <summary>
		/// My objective with attaching a floating objects to this control:
		/// 1. Should appear within the target control.
		/// 2. Should be in "front" of the target control
		/// 3. The final objectives is to prevent it from being minimized when the frame is minimized 
		///    in such a way that the application's progress can still be seen even though the frame
		///    is minimized.
		/// 4. I don't want to lock the UI thread by keeping the calling thread alive so the main 
		///    objective is to be able to return to the caller without disposing the floating UI.
		/// </summary>
		public void AttachFloatingObject(object floatingObject, UIClientArea uiClientArea)
		{
			// Only forms are hosted. An area not handled in the switch leaves parent null, and the
			// call then does nothing.
			if (floatingObject is Form)
			{
				Control parent = null;
				switch (uiClientArea)
				{
					case UIClientArea.MainForm:
						parent = this;
						break;
					case UIClientArea.OptionsForm:
						parent = optionsForm;
						break;
					case UIClientArea.PictureViewer:
						parent = pictureViewer;
						break;
					case UIClientArea.FormMDIClientArea:
						parent = clientAreaPanel;
						break;
				}

				if (parent != null)
				{
					Control control = floatingObject as Control;

					if (!parent.Controls.Contains(control))
					{
						// A form must stop being top-level before it can be added as a child
						// control. WinForms rejects adding a top-level control.
						if (control is Form)
						{ ((Form)control).TopLevel = false; }

						parent.Controls.Add(control);
						// Recorded with its parent so DetachFloatingObject can find it. A repeat
						// call for the same object skips this step but still repositions it and
						// brings it to front.
						FloatingObjects.Add(floatingObject, parent);
					}

					// Repositioning happens only when the top-left corner lies outside the client
					// area. The form is moved back inside with a 10-pixel margin and then clamped
					// at 0. For example, a 200-wide form at Left 900 in an 800-wide parent moves
					// to 800 - 200 - 10 = 590.
					if (!parent.ClientRectangle.Contains(control.Location))
					{
						if (control.Left + control.Width > parent.ClientRectangle.Left + parent.ClientRectangle.Width)
						{ control.Left = parent.ClientRectangle.Left + parent.ClientRectangle.Width - control.Width - 10; }
						if (control.Top + control.Height > parent.ClientRectangle.Top + parent.ClientRectangle.Height)
						{ control.Top = parent.ClientRectangle.Top + parent.ClientRectangle.Height - control.Height - 10; }
						if (control.Left < 0)
						{ control.Left = 0; }
						if (control.Top < 0)
						{ control.Top = 0; }
					}

					control.BringToFront();
				}
			}
		}

		public void DetachFloatingObject(object floatingObject)
		{
			Control parent = null;
			// An object never attached has no recorded parent, so the call does nothing.
			if (FloatingObjects.ContainsKey(floatingObject))
			{ parent = FloatingObjects[floatingObject]; }

			if (parent != null)
			{
				Control control = floatingObject as Control;

				if (parent.Controls.Contains(control))
				{
					// The map entry is dropped in the same step as the control is removed from its
					// parent.
					parent.Controls.Remove(control);
					FloatingObjects.Remove(floatingObject);
				}
			}
		}
		#endregion

		#region Display Warning Messages
		internal void DisplayActivationWarningUsingMessageBox(bool warningOnExpiry = false)
		{
			// Nothing is shown when there is no warning. Otherwise the warning form is shown
			// modally and disposed once it closes.
			string balloonTipMessage = GetActivationWarning();
			if (!string.IsNullOrEmpty(balloonTipMessage))
			{
				using (ActivationWarningForm activationWarningForm = new ActivationWarningForm(scanToPDFCore, this, balloonTipMessage))
				{
					activationWarningForm.ShowDialog(this);
				}
			}
		}

		internal string GetActivationWarning()
		{
			string message = string.Empty;

			ScanToPDFEdition ScanToPDFEdition = scanToPDFCore.Edition;
			// The checks run in priority order, and each later one applies only if no message is
			// set yet. For trial editions, a count of 3 days gives the temporary warning with 3,
			// and 0 or less gives the invalid-licence text.
			if (ScanToPDFEdition == ScanToPDFEdition.ScanToPDFTrial || ScanToPDFEdition == ScanToPDFEdition.ScanToPDFUnregisteredTrial)
			{
				int DaysRemaining = scanToPDFCore.ScanToPDFLicence.DaysRemaining;

				if (DaysRemaining <= 0)
				{
					message = scanToPDFCore.Localiser.ResourceString("Licence.Invalid.Warning.Text");
				}
				else
				{
					message = scanToPDFCore.Localiser.ResourceString("Licence.Temp.Warning.Text", DaysRemaining);
				}
			}

			if (string.IsNullOrEmpty(message) && scanToPDFCore.ScanToPDFLicence.ExpiryDateSoonToExpire)
			{
				int DaysLeftUntilExpiryDateExpires = scanToPDFCore.ScanToPDFLicence.DaysLeftUntilExpiryDateExpires;
				// A negative day count adds no expiry warning.
				if (DaysLeftUntilExpiryDateExpires >= 0)
				{
					message = scanToPDFCore.Localiser.ResourceString("Licence.Expiry.Warning.Text",
							DaysLeftUntilExpiryDateExpires);
				}
			}

			if (string.IsNullOrEmpty(message) && scanToPDFCore.ScanToPDFLicence.IsInvalid)
			{
				// Unlicensed modules take precedence over the API-not-licensed message. If neither
				// holds, the result stays empty.
				if (scanToPDFCore.ScanToPDFLicence.HasUnlicensedModules)
				{
					message = scanToPDFCore.Localiser.ResourceString("Licence.UnlicensedPlugins.Warning.Text");
				}
				else if (scanToPDFCore.ScanToPDFLicence.IsAPIEnabled && !scanToPDFCore.ScanToPDFLicence.IsModuleLicensed(ScanToPDFModule.ScanToPDFModuleID.ModuleAPI))
				{
					message = scanToPDFCore.Localiser.ResourceString("Licence.UnlicensedAPI.Warning.Text");
				}
			}

			return message;
		}
		#endregion

	}
}
