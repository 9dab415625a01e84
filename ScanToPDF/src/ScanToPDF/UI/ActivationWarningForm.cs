/*
 * Shows a startup activation warning under a painted logo and icon, and lets the user enter a key
 * that is checked when the form closes with OK. The constructor sets texts, clears the message
 * area and loads the status images. OnClosing builds a module from the key, awaits online
 * validation for universal keys, adds the key to the licence list and saves it, trying the global
 * path and then the local one. Success hides the entry and turns OK into a continue button;
 * failures are counted in attempts and shown through DisplayMessage.
 */
using ScanToPDF.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Drawing = System.Drawing;

// Ignore Spelling: Keypad ContinueText Mono

namespace ScanToPDF.UI
{
	// ---------------------------------------------------------------------
	/// <summary>
	/// Show the remaining days before activation
	/// </summary>
	// ---------------------------------------------------------------------
	internal partial class ActivationWarningForm : Form
	{
		/// <summary>
		/// Supplies the localiser, licence list, key validation, saving and tracing used throughout
		/// the form.
		/// </summary>
		private ScanToPDFCore scanToPDFCore;
		private readonly MainFrame mainFrame;

		/// <summary>
		/// Indexed by DisplayMessage: entry 1 for success, entry 0 for errors.
		/// </summary>
		private List<Drawing.Image> statusImageList;
		/// <summary>
		/// Count of failed key entries; it is never reset while the form lives.
		/// </summary>
		private int attempts;

		// ---------------------------------------------------------------------
		/// <summary>
		/// Constructor
		/// </summary>
		// ---------------------------------------------------------------------
		private ActivationWarningForm()
		{
			// Reached only through the public constructor's this() call, so controls exist before
			// their texts are set.
			InitializeComponent();
		}
		// ---------------------------------------------------------------------
		/// <summary>
		/// Constructor
		/// </summary>
		// ---------------------------------------------------------------------
		internal ActivationWarningForm(ScanToPDFCore scanToPDFCore,
			MainFrame mainFrame,
			string warningText)
			: this ()
		{
			this.scanToPDFCore = scanToPDFCore;
			this.mainFrame = mainFrame;

			this.Icon = mainFrame.Icon;

			this.warningLabel.Text = warningText;
			this.activationKeyLabel.Text =
				scanToPDFCore.Localiser.ResourceString("Dialog.Activation.StartupActivationNumberLabel");

			this.cmdOK.Text =
				scanToPDFCore.Localiser.ResourceString("Standard.CmdOKText");

			// Called with no message, which hides the picture box and error label; that path never
			// reads statusImageList, so loading the list afterwards is fine.
			DisplayMessage();

			Drawing.Size size = new Drawing.Size(16, 16);
			this.statusImageList = scanToPDFCore.Resourcer.GetImageList
				("KeyStatus", typeof(KeyStatusEnum), size);
		}
		#region Overrides

		// ---------------------------------------------------------------------
		/// <summary>
		/// OnPaint
		/// </summary>
		// ---------------------------------------------------------------------
		protected override void OnPaint(PaintEventArgs pevent)
		{
			// just paint the top part. The rest is handled by the label controls
			Drawing.Rectangle rectangle = pevent.ClipRectangle;
			// An empty clip region means there is nothing to repaint.
			if ((rectangle.Width == 0) || (rectangle.Height == 0))
			{ return; }

			// Declared outside the try so the icon is drawn where the text ended; if drawing fails
			// part way, x keeps the width reached so far, or 0.
			float x = 0;
			try
			{
				// we don't have to paint these resources as these are set as the text of the label
				Drawing.Color scanBlueColor =
					Drawing.Color.FromArgb(0, 172, 220);
				Drawing.Color toGreenColor =
					Drawing.Color.FromArgb(116, 176, 90);

				float y = 0F;

				using (Drawing.Font logoFont = new Drawing.Font("Calibri", 28, Drawing.FontStyle.Bold))
				{
					using (Drawing.SolidBrush scanBlueBrush = new Drawing.SolidBrush(scanBlueColor))
					{
						pevent.Graphics.DrawString("scan", logoFont, scanBlueBrush, x, y);
						// Subtracting 14 pulls the next word left to close the padding
						// MeasureString adds, so the three words read as one.
						x += pevent.Graphics.MeasureString("scan", logoFont).Width - 14;
					}

					using (Drawing.SolidBrush toGreenBrush = new Drawing.SolidBrush(toGreenColor))
					{
						pevent.Graphics.DrawString("to", logoFont, toGreenBrush, x, y);
						x += pevent.Graphics.MeasureString("to", logoFont).Width - 14;
					}
					using (Drawing.SolidBrush pdfBlueBrush = new Drawing.SolidBrush(scanBlueColor))
					{
						pevent.Graphics.DrawString("pdf", logoFont, pdfBlueBrush, x, y);
						// No overlap is taken here, so the icon starts after the full width of the
						// last word.
						x += pevent.Graphics.MeasureString("pdf", logoFont).Width;
					}
				}
			}
			catch
			{ }

			// Asks for the 48x48 size from the form icon, which the constructor copied from the
			// main frame.
			using (Drawing.Icon icon = new Drawing.Icon(this.Icon, new Drawing.Size(48, 48)))
			{
				using (Drawing.Bitmap bitmap = icon.ToBitmap())
				{
					try
					{
						if (bitmap != null)
						{ pevent.Graphics.DrawImage(bitmap, x, 0, 48, 48); }
					}
					catch
					{ }
				}
			}
			// Called after the custom drawing so normal Paint handling still runs.
			base.OnPaint(pevent);
		}

		// ---------------------------------------------------------------------
		/// <summary>
		/// OnClosing
		/// </summary>
		// ---------------------------------------------------------------------
		protected override async void OnClosing(CancelEventArgs e)
		{
			// Validation runs only for a non-blank key, with the entry still visible and the close
			// requested by OK; Escape, or a close after a successful activation has hidden the
			// box, skips straight to the end.
			string activationKey = this.activationTextBox.Text;
			if (!string.IsNullOrWhiteSpace(activationKey)
			 &&  this.activationTextBox.Visible
			 &&  this.DialogResult == DialogResult.OK)
			{
				string errorMessage = null;
				bool isAnError = true;

				string serialNo = this.scanToPDFCore.ActivationEventArgs.SerialNo;
				ScanToPDFModule module = new ScanToPDFModule(this.scanToPDFCore.ScanToPDFLicence,
					serialNo, string.Empty, activationKey, this.scanToPDFCore.TodaysDateSymb);

				if (module.IsValidEnteredKey)
				{
					int validCode = 0;
					if (module.IsUniversalKey)
					{
						// A result of 1 or 2 is accepted below, -1 means the key is in use for
						// another serial, -98 and -99 give the cannot-verify message, and any
						// other value of zero or less is reported as invalid.
						validCode = await this.scanToPDFCore.ValidateUKeyAsync(activationKey);

						if (validCode <= 0)
						{
							if (validCode == -1)
							{
								// (ex -1) means it's valid universal key, but already used for other SerialNumber
								errorMessage = scanToPDFCore.Localiser.ResourceString
									("Activation.UniversalAlreadyUsedElsewhere.Error",
									activationKey, serialNo);
							}
							else if (validCode == -98 || validCode == -99)
							{
								errorMessage = scanToPDFCore.Localiser.ResourceString
									("Activation.CannotVerifyWithServer.Error", serialNo);
							}
							else
							{ 
								errorMessage = scanToPDFCore.Localiser.ResourceString
									("Activation.InvalidLicence.Error", activationKey);
							}
							// Counts this as a failed attempt in the same way as the other failure
							// paths.
							e.Cancel = ++this.attempts <= 3;
						}
					}
					else // hardware key
					{
						// A hardware key is all that is needed to activate
						validCode = 1;
					}

					// Hardware keys always reach here with 1; a universal result above 2 sets no
					// error and saves nothing, so the message area is simply cleared.
					if (validCode == 1 || validCode == 2)
					{
						// Add it to the licence list, evaluating again should allow
						// the licence to unlock and continue
						if (!this.scanToPDFCore.ScanToPDFLicence.ContainsKey(activationKey))
						{
							// The check keeps a key that is entered again from being added a
							// second time.
							this.scanToPDFCore.ScanToPDFLicence.Add(activationKey, module);
						}

						// Now save the lic file. Try first to the
						// ApplicationSharedFolder, followed by
						// LocalApplicationDataFolder
						string filePath = string.Empty;
						bool isSaved = true;
						// The global path is tried first, and the local path only if that fails;
						// the trace from the last failed save is placed into the error message.
						if (!this.scanToPDFCore.SaveLicenceData
							(filePath = this.scanToPDFCore.GlobalLicenceFilePath, out string activationTrace))
						{
							if (!this.scanToPDFCore.SaveLicenceData
								(filePath = this.scanToPDFCore.LocalLicenceFilePath, out activationTrace))
							{
								// Trace the error if possible
								errorMessage = this.scanToPDFCore.Localiser.ResourceString
									("Error.CannotSaveLicenceData", activationTrace);
								// The error is written to the trace only when the switch is at
								// info level or above.
								if (this.scanToPDFCore.TraceSwitch.TraceInfo)
								{ this.scanToPDFCore.WriteLine(errorMessage); }
								// Counts a failed save as another attempt, as with an invalid key.
								e.Cancel = ++this.attempts <= 3;
								isSaved = false;
							}
						}

						// On success the close is cancelled and the form stays open; the next OK
						// finds the box hidden, skips validation and closes.
						if (isSaved)
						{
							// Reset so the user sees a continue button
							this.activationTextBox.Visible = false;
							this.activationKeyLabel.Visible = false;
							this.cmdOK.Text =
								this.scanToPDFCore.Localiser.ResourceString("Standard.CmdContinueText");

							errorMessage = this.scanToPDFCore.Localiser.ResourceString
								("Activation.ActivationUpdated.Message");
							// An empty warning from the main frame means none remains, so a
							// generic activation-OK message is shown instead.
							string warningText = this.mainFrame.GetActivationWarning();
							if (!string.IsNullOrEmpty(warningText))
							{
								this.warningLabel.Text = warningText;
							}
							else
							{
								this.warningLabel.Text = this.scanToPDFCore.Localiser.ResourceString
									("Activation.ActivationOK.Message");
							}
							isAnError = false;
							e.Cancel = true;
						}
					}
				}
				else
				{
					errorMessage = this.scanToPDFCore.Localiser.ResourceString
						("Activation.InvalidLicence.Error", activationKey);

					// attempts rises on each failure: the first three set Cancel to true (1, 2, 3
					// <= 3) and keep the form open; the fourth gives 4 <= 3, false, and lets the
					// close go ahead.
					e.Cancel = ++this.attempts <= 3;
				}
				// A null message clears the area; isAnError is false only on the success path,
				// which shows the success image without a beep.
				this.DisplayMessage(errorMessage, !isAnError);
			}
			// Whatever path ran above, the result is set to Cancel before the base handler runs.
			this.DialogResult = DialogResult.Cancel;
			base.OnClosing(e);
		}

		// -----------------------------------------------------------------
		/// <summary>
		/// Override Dispose to clean up the component list.
		/// </summary>
		/// 
		/// <param name="disposing">True if Dispose has been invoked</param>
		// -----------------------------------------------------------------
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{ components.Dispose(); }
			}
			base.Dispose(disposing);
		}

		// ---------------------------------------------------------------------
		/// <summary>
		/// Closes the dialog as cancelled when Escape is pressed
		/// </summary>
		// ---------------------------------------------------------------------
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// The form sets no CancelButton, so Escape is handled here; because the result is
			// Cancel rather than OK, OnClosing skips validation.
			bool processed = false;

			// ESC == Cancel
			if (keyData == Keys.Escape)
			{
				this.DialogResult = DialogResult.Cancel;
				this.Close();
				processed = true;
			}
			else
			{
				// call real handler
				processed = base.ProcessCmdKey(ref msg, keyData);
			}
			return processed;
		}
		#endregion

		// ---------------------------------------------------------------------
		/// <summary>
		/// Handler for the OK button
		/// </summary>
		// ---------------------------------------------------------------------
		private void cmdOK_Click(object sender, EventArgs e)
		{
			// Setting DialogResult on a modal form starts the close, which runs the key check in
			// OnClosing.
			this.DialogResult = DialogResult.OK;
		}

		// ---------------------------------------------------------------------
		/// <summary>
		/// Helper to handle displaying any messages
		/// </summary>
		// ---------------------------------------------------------------------
		private void DisplayMessage(string msg = null, bool isOK = true)
		{
			// Add key image and text, hide it until instructed to show
			if (string.IsNullOrEmpty(msg)) // clear display
			{
				this.statusPictureBox.Visible = false;
				this.errorMessageLabel.Visible = false;
			}
			else
			{
				// Index 1 holds the success image and index 0 the error image, taken from the list
				// loaded in the constructor.
				this.statusPictureBox.Image = this.statusImageList[isOK ? 1 : 0];

				// show the error/warning message
				this.errorMessageLabel.Text = msg;

				// in case they were hidden
				this.statusPictureBox.Visible = true;
				this.errorMessageLabel.Visible = true;

				// The beep plays only for errors, never for success messages.
				if (!isOK)
				{ System.Media.SystemSounds.Beep.Play(); }
			}
		}
	}
}
