/*
 * Presents five radio buttons as a choice of recognition pass, raising Activate for the newly
 * checked pass and Deactivate for the one that lost its check. Each button's Tag holds its
 * zero-based index, which is what the events carry and what CurrentIndex stores. The noEvent flag
 * lets code check a button without raising these events.
 */
namespace ScanToPDF.Plugin.BarcodeRecognition.Forms
{
    using System.Windows.Forms;
    using System;

    public partial class MultiPassUserControl : UserControl
    {
        public EventHandler<MultiPassEventArgs> Deactivate;

        public EventHandler<MultiPassEventArgs> Activate;

        public EventHandler<MultiPassEventArgs> Enable ;

        public EventHandler<MultiPassEventArgs> Disable;

        RadioButton[] buttons;
        int maxPasses = 5;
        bool noEvent = false ;
        string currentPassFormatString = string.Empty;

        public MultiPassUserControl()
        {
            InitializeComponent();
            buttons = new RadioButton[] {pass1RB, pass2RB, pass3RB, pass4RB ,pass5RB };

            for (int i = 0; i < maxPasses; i++)
            {
                RadioButton r = buttons[i];
                r.Tag = i;
                r.FlatStyle = FlatStyle.System;
                // The first button is checked before the handler is attached, so construction
                // raises no events.
                if (i == 0) r.Checked = true;
                r.CheckedChanged += new EventHandler(RadioCheckedChanged);
            }
            currentPassFormatString = "Pass: {0}";

            SetCurrentIndex(0);
        }

        void RadioCheckedChanged(object sender, EventArgs e)
        {
            if (noEvent) return;
            RadioButton r = (RadioButton)sender;
            int index = (int)r.Tag ;
            if (r.Checked)
            {
                CurrentIndex = index;
                if (Activate != null) Activate(this, new MultiPassEventArgs(index));
            }else
            {
                if (Deactivate != null) Deactivate(this, new MultiPassEventArgs(index));
            }

        }

        public void LoadLanguageDependentResources(Vallator.Core.Localisation.ILocaliser localiser)
        {

            if (localiser != null)
            {

                // forms
                for (int i = 0; i < maxPasses; i++)
                {
                    // Labels are one-based, so Tag 0 shows as Pass 1.
                    buttons[i].Text = string.Format("Pass {0}", (i + 1).ToString());
                }


            }
        }



        void ActivatePass(int index)
        {
        }

        void DeactivatePass(int index)
        {
        }

        /// <summary>
        /// Starts at -1 and keeps that value until a user check, the setter or
        /// SetCurrentIndex assigns it.
        /// </summary>
        int _CurrentIndex = -1;
        public  int CurrentIndex
        {
            get { return (_CurrentIndex); }
            set
            {
                // The value must be -1 or 0 to 4; -1 only records the index and checks no button,
                // while anything else outside that range throws when indexing buttons.
                _CurrentIndex = value ;
                noEvent = true;
                if (_CurrentIndex != -1)
                {
                    buttons[_CurrentIndex].Checked = true;
                }
                noEvent = false;
            }
        }


        internal void SetCurrentIndex(int index)
        {

            this.DeactivatePass(_CurrentIndex);
            this.ActivatePass(index);
            this.CurrentIndex = index;


        }

    }
}
