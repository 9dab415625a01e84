using System;
using System.Windows.Forms;

namespace Vallator.Utility
{
	/// <summary>
	/// Calls a delegate on the thread of the control that is its target, where it has one.
	/// </summary>
	public static class ThreadHelper
	{
		public static object CallDelegate(Delegate method, params object[] args)
		{
			Control control = method.Target as Control;
			if (control != null && control.InvokeRequired)
				return control.Invoke(method, args);
			return method.DynamicInvoke(args);
		}
	}
}
