/*
 * Shows the serial number read-only and collects one activation number, or several when the dialog
 * is expanded. The constructor stores the serial first, builds the designer controls, then
 * replaces captions with localised text only when an instance is supplied; otherwise the designer
 * defaults stay. The expand button toggles Expanded, which resizes the form and switches the
 * activation box to multiline, so ActivationNumbers returns one entry per line.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ScanToPDF.Plugin;

// Ignore Spelling: Mono

namespace ScanToPDF.UI
{
	// ---------------------------------------------------------------------
	/// <summary>
	/// Displays a dialog to enter an activation number
	/// </summary>
	// ---------------------------------------------------------------------
	internal partial class ActivationDialog : Form
	{
		/// <summary>
		/// Backing field for Expanded; it starts false, which matches the designer's single-line
		/// layout and its "&gt;&gt;" button text.
		/// </summary>
		private bool _Expanded;

		// -----------------
		#region Public fields
		// -----------------

		public string SerialNumber { get; private set; }

		// ---------------------------
		/// <summary>
		/// List of activations numbers entered, one per line
		/// </summary>
		// ---------------------------
		public List<string> ActivationNumbers
		{
			// Builds a new list from the box's Lines on every read, so changing the list never
			// changes the box; blank lines come through as empty strings.
			get { return new List<string>(activationNoTextBox.Lines); }
		}

		#endregion

		// ==========================================================
		#region Constructors
		// ==========================================================

		// ---------------------------------------------------------------------
		/// <summary>
		/// Constructor
		/// </summary>
		// ---------------------------------------------------------------------
		internal ActivationDialog(IScanToPDF scanToPDFInstance,
			string serialNo)
		{
			// Set before localisation because the serial number is formatted into the resource
			// string shown in the read-only box.
			SerialNumber = serialNo;

			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// Comment for the Mono
			if (scanToPDFInstance != null)
			{
				// get the window icon.
				this.Icon =
					scanToPDFInstance.ScanToPDFUI.GetUIElement(UIElement.AppIcon) as System.Drawing.Icon;

				// combine resources into the text
				this.Text =
					scanToPDFInstance.Localiser.ResourceString("Dialog.Activation.Caption");
				this.labelSerialNumber.Text =
					scanToPDFInstance.Localiser.ResourceString("Dialog.Activation.SerialNumberLabel");
				// The serial number is passed as a format argument, so the displayed text comes
				// from the resource rather than being the bare value.
				this.serialNumberTextBox.Text =
					scanToPDFInstance.Localiser.ResourceString("Dialog.Activation.SerialNumber", SerialNumber);
				this.labelActivationNumber.Text =
					scanToPDFInstance.Localiser.ResourceString("Dialog.Activation.ActivationNumberLabel");
				this.cmdOK.Text =
					scanToPDFInstance.Localiser.ResourceString("Standard.CmdOKText");
				this.cmdCancel.Text =
					scanToPDFInstance.Localiser.ResourceString("Standard.CmdCancelText");
			}

			// The null-conditional call means help topics are skipped in the same case where
			// localisation is skipped, when no instance is given.
			scanToPDFInstance?.ScanToPDFUI.InitialiseHelpTopics(this);
		}

		#endregion

		// ==========================================================
		#region Public properties
		// ==========================================================

		// -----------------------------------------------------------------
		/// <summary>
		/// Determines whether the dialog is expanded to show more activation
		/// numbers
		/// </summary>
		// -----------------------------------------------------------------
		private bool Expanded
		{
			get =>
				_Expanded;
			// Assigning any value reapplies the whole layout, so setting the same value twice is
			// harmless.
			set
			{
				_Expanded = value;

				// The button shows the opposite.
				expandButton.Text = _Expanded ? "<<" : ">>";

				// These are outer form heights; the activation box is anchored top and bottom, so
				// it grows with the form when expanded.
				this.Height = _Expanded ? 210 : 133;

				activationNoTextBox.Multiline = _Expanded;
				// While expanded, Enter inserts a line break in the box instead of triggering the
				// OK accept button; when collapsed, Enter presses OK.
				activationNoTextBox.AcceptsReturn = _Expanded;
			}
		}
		#endregion

		// ==========================================================
		#region Overrides
		// ==========================================================

		// ---------------------------------------------------------------------
		/// <summary>
		/// Override Dispose to clean up the component list.
		/// </summary>
		/// 
		/// <param name="disposing">True to dispose</param>
		// ---------------------------------------------------------------------
		protected override void Dispose(bool disposing)
		{
			// components can be null when the designer added no components.
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}
		#endregion

		// ==========================================================
		#region Private methods
		// ==========================================================

		// ---------------------------------------------------------------------
		/// <summary>
		/// Handler for expand/contract buttons
		/// </summary>
		// ---------------------------------------------------------------------
		private void expandButton_Click(object sender, EventArgs e)
		{
			// Each click flips the state, so clicks alternate between the collapsed and expanded
			// layouts.
			Expanded = !Expanded;
		}
		#endregion
	}
}
