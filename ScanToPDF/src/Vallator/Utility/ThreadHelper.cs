using System;
using System.Windows.Forms;

namespace Vallator.Utility
{
	/// <summary>
	/// Calls a delegate on the thread of the control that is its target, where it has one.
	/// </summary>
	public static class ThreadHelper
	{
		/// <summary>
		/// Calls an event handler with its sender and arguments on the thread of the control given (a window of the
		/// program), where it has one.
		/// </summary>
		public static object CallDelegate(Delegate method, object sender, EventArgs e, object synchronizingObject)
		{
			Control control = synchronizingObject as Control;
			if (control != null && !control.IsDisposed && control.InvokeRequired)
				return control.Invoke(method, sender, e);
			return method.DynamicInvoke(sender, e);
		}

		public static object CallDelegate(Delegate method, params object[] args)
		{
			Control control = method.Target as Control;
			if (control != null && control.InvokeRequired)
				return control.Invoke(method, args);
			return method.DynamicInvoke(args);
		}
	}
}
