/*
 * Edits the transparency start and end colours through three linked inputs: per-channel range
 * bars, two swatches that open a colour dialog, and two hex text boxes. Each input handler updates
 * the Color1 and Color2 fields and then calls SetColors. SetColors repaints the swatches and
 * rewrites the other inputs while enableFeedback is false, so those writes do not re-enter the
 * handlers. LoadData fills the fields from editedSettings, and FlushData writes them back.
 */
using System;
using System.Drawing;
using Vallator.Core.Localisation;
using System.Windows.Forms;

namespace ScanToPDF.Plugin.Transparency
{
    public class TransparencySettingsPage : UI.PluginPropertyPageBase<TransparencySettings, PlugInMain>
    {
        /// <summary>
        /// Names the input that caused a refresh; SetColors does not rewrite that input, so it does
        /// not overwrite what the user is editing.
        /// </summary>
        private enum ColorTrigger { Range, HexValue, Color }
        /// <summary>
        /// Stays false until the constructor has attached the handlers and again while SetColors
        /// writes to controls. Each handler returns at once while it is false.
        /// </summary>
        bool enableFeedback;

        private System.ComponentModel.IContainer components = null;
        private Label blueLabel;
        private Label greenLabel;
        private Label redLabel;
        private UI.RangeBar redRangeBar;
        private Label color1Display;
        private Label color2Display;
        private UI.RangeBar greenRangeBar;
        private UI.RangeBar blueRangeBar;
        private Label color1Label;
        private Label color2Label;
        private TextBox color1TextBox;
        private TextBox color2TextBox;

        public TransparencySettingsPage(PlugInMain plugInMain) : base(plugInMain)
        {
            try
            {
                InitializeComponent();
            }
            catch { }
            redRangeBar.RangeChanged += RangeChanged;
            greenRangeBar.RangeChanged += RangeChanged;
            blueRangeBar.RangeChanged += RangeChanged;
            color1Display.Click += ColorDisplayClicked;
            color2Display.Click += ColorDisplayClicked;
            color1TextBox.TextChanged += ColorTextChanged;
            color2TextBox.TextChanged += ColorTextChanged;
            enableFeedback = true;
        }

        /// <summary>
        /// Each bar carries one channel of both colours: its end value goes to Color1 and its start
        /// value to Color2. A red bar set to start 20 and end 200 gives Color1.R 200 and Color2.R
        /// 20, and the other channels stay as they were. The switch matches the designer Name of
        /// the bar.
        /// </summary>
        private void RangeChanged(object sender, EventArgs e)
        {
            if (!enableFeedback)
            {
                return;
            }
            UI.RangeBar rangeBar = (UI.RangeBar)sender;
            int end = rangeBar.EndValue;
            int start = rangeBar.StartValue;
            switch (rangeBar.Name)
            {
                case "redRangeBar":
                    Color1 = Color.FromArgb(end, Color1.G, Color1.B);
                    Color2 = Color.FromArgb(start, Color2.G, Color2.B);
                    break;
                case "greenRangeBar":
                    Color1 = Color.FromArgb(Color1.R, end, Color1.B);
                    Color2 = Color.FromArgb(Color2.R, start, Color2.B);
                    break;
                case "blueRangeBar":
                    Color1 = Color.FromArgb(Color1.R, Color1.G, end);
                    Color2 = Color.FromArgb(Color2.R, Color2.G, start);
                    break;
            }
            SetColors(ColorTrigger.Range, Color1, Color2);
        }

        private void ColorDisplayClicked(object sender, EventArgs e)
        {
            if (!enableFeedback)
            {
                return;
            }
            Label label = (Label)sender;
            // Any label other than color1Display is treated as the end colour.
            int colour = label.Name == "color1Display" ? 1 : 2;
            using (ColorDialog colorDialog = new ColorDialog())
            {
                colorDialog.Color = label.BackColor;
                if (colorDialog.ShowDialog() == DialogResult.OK)
                {
                    Color chosenColor = colorDialog.Color;
                    label.BackColor = chosenColor;
                    if (colour == 1)
                    {
                        Color1 = chosenColor;
                    }
                    else
                    {
                        Color2 = chosenColor;
                    }
                    SetColors(ColorTrigger.Color, Color1, Color2);
                }
            }
        }

        private void ColorTextChanged(object sender, EventArgs e)
        {
            if (!enableFeedback)
            {
                return;
            }
            TextBox textBox = (TextBox)sender;
            int colour = textBox.Name == "color1TextBox" ? 1 : 2;
            Color chosenColor = Color.Empty;
            // FromHtml throws on text it cannot parse, and the empty catch then leaves both
            // colours as they were. A half-typed value therefore changes nothing until it parses.
            try
            {
                chosenColor = ColorTranslator.FromHtml(textBox.Text);
                if (colour == 1)
                {
                    Color1 = chosenColor;
                }
                else
                {
                    Color2 = chosenColor;
                }
                SetColors(ColorTrigger.HexValue, Color1, Color2);
            }
            catch
            {
            }
        }

        public override void LoadLanguageDependentResources(ILocaliser localiser)
        {
            base.LoadLanguageDependentResources(localiser);
            if (localiser != null)
            {
                redLabel.Text = localiser.ResourceString("Transparency.Red.Text");
                greenLabel.Text = localiser.ResourceString("Transparency.Green.Text");
                blueLabel.Text = localiser.ResourceString("Transparency.Blue.Text");
                color1Label.Text = localiser.ResourceString("Transparency.ColorStart.Text");
                color2Label.Text = localiser.ResourceString("Transparency.ColorEnd.Text");
            }
        }

        /// <summary>
        /// An empty stored start leaves Color1 as it was, and an empty end copies the start, which
        /// matches how the plugin treats an unset end at output time.
        /// </summary>
        public override void LoadData()
        {
            base.LoadData();
            if (!editedSettings.TransparencyColorStart.IsEmpty)
            {
                Color1 = editedSettings.TransparencyColorStart;
            }
            if (!editedSettings.TransparencyColorEnd.IsEmpty)
            {
                Color2 = editedSettings.TransparencyColorEnd;
            }
            else
            {
                Color2 = Color1;
            }
            SetColors(ColorTrigger.Color, Color1, Color2);
        }

        /// <summary>
        /// Writes back both colours, including a Color2 that LoadData may have copied from the
        /// start.
        /// </summary>
        public override void FlushData()
        {
            base.FlushData();
            editedSettings.TransparencyColorStart = Color1;
            editedSettings.TransparencyColorEnd = Color2;
        }

        /// <summary>
        /// Working copies: Color1 is the start colour and sits on the bars' end handles, and Color2
        /// is the end colour and sits on their start handles.
        /// </summary>
        private Color Color1 = Color.Empty;
        private Color Color2 = Color.Empty;

        /// <summary>
        /// The swatches and hex boxes read the fields, while the parameters only choose the text
        /// colour; every caller passes Color1 and Color2, so the two agree. A Range trigger leaves
        /// the bars alone, and a HexValue trigger leaves the text boxes alone.
        /// </summary>
        private void SetColors(ColorTrigger colorTrigger, Color color1, Color color2)
        {
            enableFeedback = false;
            color1Display.BackColor = Color1;
            color1Display.Text = RGBConverter(Color1);
            color1Display.ForeColor = IsDark(color1) ? Color.White : Color.Black;
            color2Display.BackColor = Color2;
            color2Display.Text = RGBConverter(Color2);
            color2Display.ForeColor = IsDark(color2) ? Color.White : Color.Black;
            if (colorTrigger != ColorTrigger.HexValue)
            {
                 color1TextBox.Text = HexConverter(Color1);
                 color2TextBox.Text = HexConverter(Color2);
            }
            if (colorTrigger != ColorTrigger.Range)
            {
                redRangeBar.StartValue = Color2.R;
                redRangeBar.EndValue = Color1.R;
                greenRangeBar.StartValue = Color2.G;
                greenRangeBar.EndValue = Color1.G;
                blueRangeBar.StartValue = Color2.B;
                blueRangeBar.EndValue = Color1.B;
            }
            enableFeedback = true;
        }

        /// <summary>
        /// For example, (100,100,100) sums to 300, which is below 382, so the swatch text is drawn
        /// in white.
        /// </summary>
        private bool IsDark(Color color)
        {
            return (color.R + color.G + color.B) < 382;
        }

        /// <summary>
        /// Drops alpha: (255,128,0) becomes "#FF8000", a form that FromHtml reads back in
        /// ColorTextChanged.
        /// </summary>
        private static string HexConverter(Color c)
        {
            return "#" + c.R.ToString("X2") + c.G.ToString("X2") + c.B.ToString("X2");
        }

        private static string RGBConverter(Color c)
        {
            return String.Format("({0},{1},{2})", c.R, c.G, c.B);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each range bar spans 0 to 255, one step for each possible channel value.
        /// </summary>
        private void InitializeComponent()
        {
            this.blueLabel = new Label();
            this.greenLabel = new Label();
            this.redLabel = new Label();
            this.redRangeBar = new UI.RangeBar();
            this.color1Display = new Label();
            this.color2Display = new Label();
            this.greenRangeBar = new UI.RangeBar();
            this.blueRangeBar = new UI.RangeBar();
            this.color1Label = new Label();
            this.color2Label = new Label();
            this.color1TextBox = new TextBox();
            this.color2TextBox = new TextBox();
            this.SuspendLayout();
            //
            // blueLabel
            //
            this.blueLabel.Location = new Point(3, 135);
            this.blueLabel.Name = "blueLabel";
            this.blueLabel.Size = new Size(100, 60);
            this.blueLabel.TabIndex = 9;
            this.blueLabel.TextAlign = ContentAlignment.MiddleLeft;
            //
            // greenLabel
            //
            this.greenLabel.Location = new Point(3, 74);
            this.greenLabel.Name = "greenLabel";
            this.greenLabel.Size = new Size(100, 60);
            this.greenLabel.TabIndex = 10;
            this.greenLabel.TextAlign = ContentAlignment.MiddleLeft;
            //
            // redLabel
            //
            this.redLabel.Location = new Point(3, 13);
            this.redLabel.Name = "redLabel";
            this.redLabel.Size = new Size(100, 60);
            this.redLabel.TabIndex = 11;
            this.redLabel.TextAlign = ContentAlignment.MiddleLeft;
            //
            // redRangeBar
            //
            this.redRangeBar.Divisions = 25;
            this.redRangeBar.EndValue = 0;
            this.redRangeBar.HeightOfBar = 10;
            this.redRangeBar.HeightOfMark = 24;
            this.redRangeBar.HeightOfTick = 6;
            this.redRangeBar.InnerColor = Color.SlateGray;
            this.redRangeBar.Location = new Point(128, 13);
            this.redRangeBar.MaximumValue = 255;
            this.redRangeBar.MinimumValue = 0;
            this.redRangeBar.Name = "redRangeBar";
            this.redRangeBar.Orientation = UI.RangeBar.RangeBarOrientation.Horizontal;
            this.redRangeBar.ScaleOrientation = UI.RangeBar.TopBottomOrientation.Bottom;
            this.redRangeBar.Size = new Size(506, 60);
            this.redRangeBar.StartValue = 3;
            this.redRangeBar.TabIndex = 12;
            //
            // color1Display
            //
            this.color1Display.BorderStyle = BorderStyle.FixedSingle;
            this.color1Display.Font = new Font("Arial", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.color1Display.Location = new Point(669, 36);
            this.color1Display.Name = "color1Display";
            this.color1Display.Size = new Size(100, 110);
            this.color1Display.TabIndex = 13;
            this.color1Display.TextAlign = ContentAlignment.MiddleCenter;
            //
            // color2Display
            //
            this.color2Display.BorderStyle = BorderStyle.FixedSingle;
            this.color2Display.Font = new Font("Arial", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.color2Display.Location = new Point(796, 36);
            this.color2Display.Name = "color2Display";
            this.color2Display.Size = new Size(100, 110);
            this.color2Display.TabIndex = 13;
            this.color2Display.TextAlign = ContentAlignment.MiddleCenter;
            //
            // greenRangeBar
            //
            this.greenRangeBar.Divisions = 25;
            this.greenRangeBar.EndValue = 0;
            this.greenRangeBar.HeightOfBar = 10;
            this.greenRangeBar.HeightOfMark = 24;
            this.greenRangeBar.HeightOfTick = 6;
            this.greenRangeBar.InnerColor = Color.SlateGray;
            this.greenRangeBar.Location = new Point(128, 74);
            this.greenRangeBar.MaximumValue = 255;
            this.greenRangeBar.MinimumValue = 0;
            this.greenRangeBar.Name = "greenRangeBar";
            this.greenRangeBar.Orientation = UI.RangeBar.RangeBarOrientation.Horizontal;
            this.greenRangeBar.ScaleOrientation = UI.RangeBar.TopBottomOrientation.Bottom;
            this.greenRangeBar.Size = new Size(506, 60);
            this.greenRangeBar.StartValue = 3;
            this.greenRangeBar.TabIndex = 12;
            //
            // blueRangeBar
            //
            this.blueRangeBar.Divisions = 25;
            this.blueRangeBar.EndValue = 0;
            this.blueRangeBar.HeightOfBar = 10;
            this.blueRangeBar.HeightOfMark = 24;
            this.blueRangeBar.HeightOfTick = 6;
            this.blueRangeBar.InnerColor = Color.SlateGray;
            this.blueRangeBar.Location = new Point(128, 135);
            this.blueRangeBar.MaximumValue = 255;
            this.blueRangeBar.MinimumValue = 0;
            this.blueRangeBar.Name = "blueRangeBar";
            this.blueRangeBar.Orientation = UI.RangeBar.RangeBarOrientation.Horizontal;
            this.blueRangeBar.ScaleOrientation = UI.RangeBar.TopBottomOrientation.Bottom;
            this.blueRangeBar.Size = new Size(506, 60);
            this.blueRangeBar.StartValue = 3;
            this.blueRangeBar.TabIndex = 12;
            //
            // color1Label
            //
            this.color1Label.Location = new Point(669, 10);
            this.color1Label.Name = "color1Label";
            this.color1Label.Size = new Size(100, 26);
            this.color1Label.TabIndex = 14;
            this.color1Label.TextAlign = ContentAlignment.BottomCenter;
            //
            // color2Label
            //
            this.color2Label.Location = new Point(796, 10);
            this.color2Label.Name = "color2Label";
            this.color2Label.Size = new Size(100, 26);
            this.color2Label.TabIndex = 14;
            this.color2Label.TextAlign = ContentAlignment.BottomCenter;
            //
            // color1TextBox
            //
            this.color1TextBox.Location = new Point(669, 159);
            this.color1TextBox.Name = "color1TextBox";
            this.color1TextBox.Size = new Size(100, 26);
            this.color1TextBox.TabIndex = 15;
            //
            // color2TextBox
            //
            this.color2TextBox.Location = new Point(796, 158);
            this.color2TextBox.Name = "color2TextBox";
            this.color2TextBox.Size = new Size(100, 26);
            this.color2TextBox.TabIndex = 16;
            //
            // TransparencySettingsPage
            //
            this.Controls.Add(this.color2TextBox);
            this.Controls.Add(this.color1TextBox);
            this.Controls.Add(this.color2Label);
            this.Controls.Add(this.color1Label);
            this.Controls.Add(this.color2Display);
            this.Controls.Add(this.color1Display);
            this.Controls.Add(this.blueRangeBar);
            this.Controls.Add(this.greenRangeBar);
            this.Controls.Add(this.redRangeBar);
            this.Controls.Add(this.blueLabel);
            this.Controls.Add(this.greenLabel);
            this.Controls.Add(this.redLabel);
            this.Name = "TransparencySettingsPage";
            this.Size = new Size(927, 227);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
