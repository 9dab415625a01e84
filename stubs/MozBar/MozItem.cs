// Stand-in for Pabo.MozBar.MozItem of the MozBar control (CodeProject): only the type is used, by PageProp.
using System.Windows.Forms;

namespace Pabo.MozBar
{
    public class MozItem : Control
    {
    }
}
