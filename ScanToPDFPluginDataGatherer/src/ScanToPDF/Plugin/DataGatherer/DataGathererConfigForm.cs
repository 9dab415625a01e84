using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using O2S.Components.PDFView4NET;
using O2S.Components.PDFView4NET.Annotations;
using O2S.Components.PDFView4NET.Graphics;
using Vallator.Core;
using Vallator.Core.Localisation;

namespace ScanToPDF.Plugin.DataGatherer
{
    /// <summary>
    /// The zone editor: the zone list, the selected zone's properties, the template page with the zones drawn over it
    /// (drawn, moved and resized with the mouse) and the simulation of the zones on a page of the batch.
    /// </summary>
    public class DataGathererConfigForm : Form
    {
        private readonly PlugInMain plugInMain;
        private readonly ListBox zonesListBox = new ListBox { Dock = DockStyle.Top, Height = 140, DisplayMember = "Name" };
        private readonly PropertyGrid zonePropertyGrid = new PropertyGrid { Dock = DockStyle.Fill };
        private readonly PDFPageView pageView = new PDFPageView { Dock = DockStyle.Fill };
        private readonly ListView previewList = new ListView { Dock = DockStyle.Bottom, Height = 130, View = View.Details, FullRowSelect = true };
        private readonly NumericUpDown previewPage = new NumericUpDown { Minimum = 1, Maximum = 9999, Width = 60 };
        private readonly CheckBox drawMode = new CheckBox { Appearance = Appearance.Button, AutoSize = true };
        private readonly Button cmdSimulate = new Button { AutoSize = true };
        private readonly Button cmdOK = new Button { DialogResult = DialogResult.OK };
        private readonly Dictionary<ZoneField, PDFHighlightAnnotation> annotations = new Dictionary<ZoneField, PDFHighlightAnnotation>();

        public DataGathererSettings EditedSettings { get; private set; }

        public DataGathererConfigForm(PlugInMain plugInMain, DataGathererSettings settings, bool tabs)
        {
            this.plugInMain = plugInMain;
            EditedSettings = (DataGathererSettings)settings.Clone();
            EditedSettings.ZoneFieldList.Clear();
            EditedSettings.ZoneFieldList.AddRange(settings.ZoneFieldList.Select(z => (ZoneField)z.Clone()));
            if (tabs)
            {
                TopLevel = false;
                FormBorderStyle = FormBorderStyle.None;
            }
            BuildLayout(plugInMain.ScanToPDFInstance.Localiser);
            foreach (ZoneField zone in EditedSettings.ZoneFieldList)
                zonesListBox.Items.Add(zone);
            LoadTemplate();
        }

        private void BuildLayout(ILocaliser localiser)
        {
            Text = plugInMain.Name;
            Size = new Size(1000, 800);
            GlobalizedPropertyDescriptor.Localiser = localiser;

            FlowLayoutPanel toolbar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32 };
            Button loadTemplate = new Button { Text = localiser.ResourceString("DataGatherer.ConfigForm.LoadTemplate"), AutoSize = true };
            Button remove = new Button { Text = localiser.ResourceString("Standard.CmdRemoveText"), AutoSize = true };
            cmdSimulate.Text = localiser.ResourceString("DataGatherer.ConfigForm.Simulate");
            cmdOK.Text = localiser.ResourceString("Standard.CmdOKText");
            Button cancel = new Button { Text = localiser.ResourceString("Standard.CmdCancelText"), DialogResult = DialogResult.Cancel };
            drawMode.Text = localiser.ResourceString("DataGatherer.ConfigForm.DrawZones");
            toolbar.Controls.AddRange(new Control[] { loadTemplate, drawMode, remove, cmdSimulate, previewPage, cmdOK, cancel });

            SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, SplitterDistance = 330 };
            split.Panel1.Controls.Add(zonePropertyGrid);
            split.Panel1.Controls.Add(zonesListBox);
            split.Panel2.Controls.Add(pageView);
            previewList.Columns.Add(localiser.ResourceString("DataGatherer.ConfigForm.Zone"), 150);
            previewList.Columns.Add(localiser.ResourceString("DataGatherer.ConfigForm.Value"), 300);
            previewList.Columns.Add(localiser.ResourceString("DataGatherer.ConfigForm.Result"), 400);
            Controls.Add(split);
            Controls.Add(previewList);
            Controls.Add(toolbar);
            AcceptButton = cmdOK;
            CancelButton = cancel;

            zonesListBox.SelectedIndexChanged += (s, e) => SelectZone(zonesListBox.SelectedItem as ZoneField);
            zonePropertyGrid.PropertyValueChanged += (s, e) => { ShowAnnotations(); zonesListBox.Items[zonesListBox.SelectedIndex] = zonePropertyGrid.SelectedObject; };
            drawMode.CheckedChanged += (s, e) => pageView.WorkMode = drawMode.Checked ? UserInteractiveWorkMode.AddAnnotation : UserInteractiveWorkMode.SelectAnnotation;
            loadTemplate.Click += (s, e) => ChooseTemplate();
            remove.Click += (s, e) => RemoveZone(zonesListBox.SelectedItem as ZoneField);
            cmdSimulate.Click += (s, e) => Simulate((int)previewPage.Value);
            cmdOK.Click += (s, e) => Close();
            cancel.Click += (s, e) => Close();
            pageView.AfterAnnotationAdd += (s, e) => AddZone(e.Annotation);
            pageView.AfterAnnotationMove += (s, e) => ZoneMoved(e.Annotation);
            pageView.AfterAnnotationResize += (s, e) => ZoneMoved(e.Annotation);
            pageView.AnnotationClick += (s, e) => zonesListBox.SelectedItem = annotations.FirstOrDefault(a => a.Value == e.Annotation).Key;
        }

        private void ChooseTemplate()
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "PDF (*.pdf)|*.pdf" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                EditedSettings.TemplatePath = GlobalHelper.AbsoluteToRelativePath(plugInMain.ScanToPDFInstance.TemplatesFolder, dialog.FileName);
                LoadTemplate();
            }
        }

        private void LoadTemplate()
        {
            string path = EditedSettings.AbsoluteTemplatePath;
            // the page view shows PDF templates; an image template (a page saved as template) keeps its zones in the list
            if (string.IsNullOrEmpty(path) || !File.Exists(path) || !string.Equals(Path.GetExtension(path), ".pdf", StringComparison.OrdinalIgnoreCase))
                return;
            PDFDocument document = new PDFDocument();
            document.Load(path);
            pageView.Document = document;
            ShowAnnotations();
        }

        private double PageHeight
        {
            get { return pageView.Document == null || pageView.Document.Pages.Count == 0 ? 0 : pageView.Document.Pages[0].Height; }
        }

        /// <summary>
        /// The zones (inches from the top left) as highlight annotations (points from the bottom left) of the template page.
        /// </summary>
        private void ShowAnnotations()
        {
            if (PageHeight == 0)
                return;
            var pageAnnotations = pageView.Document.Pages[0].Annotations;
            pageAnnotations.Clear();
            annotations.Clear();
            foreach (ZoneField zone in EditedSettings.ZoneFieldList.Where(z => !z.Coordinates.IsEmpty))
            {
                RectangleF r = zone.Coordinates;
                Color color = zone.AnnotationColor;
                PDFHighlightAnnotation annotation = new PDFHighlightAnnotation
                {
                    PDFRectangle = new PDFRectangle(new RectangleF(r.X * 72, (float)PageHeight - r.Bottom * 72, r.Width * 72, r.Height * 72)),
                    Color = new PDFRgbColor(color.R, color.G, color.B),
                    Contents = zone.Name,
                };
                annotations[zone] = annotation;
                pageAnnotations.Add(annotation);
            }
        }

        private static RectangleF Inches(PDFAnnotation annotation, double pageHeight)
        {
            PDFRectangle r = annotation.PDFRectangle;
            return new RectangleF((float)(r.LLX / 72), (float)((pageHeight - r.URY) / 72), (float)(r.Width / 72), (float)(r.Height / 72));
        }

        private void AddZone(PDFAnnotation annotation)
        {
            int number = EditedSettings.ZoneFieldList.Count + 1;
            while (EditedSettings.ZoneFieldList.Any(z => z.Name == "Zone" + number))
                number++;
            ZoneField zone = new ZoneField { Name = "Zone" + number, AssignmentVarName = "Zone" + number, Scope = VariableScope.Global, Coordinates = Inches(annotation, PageHeight) };
            EditedSettings.ZoneFieldList.Add(zone);
            zonesListBox.Items.Add(zone);
            ShowAnnotations();
            zonesListBox.SelectedItem = zone;
        }

        private void ZoneMoved(PDFAnnotation annotation)
        {
            ZoneField zone = annotations.FirstOrDefault(a => a.Value == annotation).Key;
            if (zone == null)
                return;
            zone.Coordinates = Inches(annotation, PageHeight);
            zonePropertyGrid.Refresh();
        }

        private void RemoveZone(ZoneField zone)
        {
            if (zone == null)
                return;
            EditedSettings.ZoneFieldList.Remove(zone);
            zonesListBox.Items.Remove(zone);
            ShowAnnotations();
        }

        private void SelectZone(ZoneField zone)
        {
            zonePropertyGrid.SelectedObject = zone;
            PDFHighlightAnnotation annotation;
            if (zone != null && annotations.TryGetValue(zone, out annotation))
                pageView.SelectAnnotation(annotation);
        }

        /// <summary>
        /// Captures every zone (whatever its trigger) from a page of the batch into a variable bag of its own and lists
        /// the values found.
        /// </summary>
        private void Simulate(int pageNumber)
        {
            previewList.Items.Clear();
            ScanToPDFDocument batch = plugInMain.ScanToPDFInstance.CapturedPageCollection;
            if (batch == null || pageNumber > batch.Count)
                return;
            SimulationPreviewHolder preview = new SimulationPreviewHolder();
            plugInMain.GrabFieldsFromPage(false, EventTriggerId.None, EditedSettings, batch, batch[pageNumber - 1], pageNumber, batch.Count, preview, EditedSettings);
            foreach (SimulationPreviewFldHolder field in preview)
            {
                string result = !string.IsNullOrEmpty(field.RegexError) ? field.RegexError
                    : !field.ConditionEvaluates || !field.ConditionEvaluatesToTrue ? "condition: " + field.ConditionEvaluatesToTrue
                    : "regex: " + field.RegexMatch;
                previewList.Items.Add(new ListViewItem(new[] { field.Name, field.StringValue, result }));
            }
        }
    }
}
