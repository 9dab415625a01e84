using Pabo.MozBar;

namespace Vallator.Gui.OptionsDialog
{
	public class PageProp
	{
		public ScanToPDF.Plugin.IPropertyPage Page
		{
			get;
			set;
		}

		public MozItem MozItem
		{
			get;
			set;
		}

		public int ImageIndex
		{
			get;
			set;
		}

		public string Text
		{
			get;
			set;
		}
	}
}
