/*
 * Declares a handler delegate for navigation errors and a COM dispatch event interface through
 * which such errors arrive.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace WrapperNS
{
	public delegate void WebBrowserNavigateErrorEventHandler(Object sender, WebBrowserNavigateErrorEventArgs e);

	#region Interfaces

	[ComImport,
	Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D"),
	InterfaceType(ComInterfaceType.InterfaceIsIDispatch),
	TypeLibType(TypeLibTypeFlags.FHidden)]
	public interface DWebBrowserEvents2
	{
		/// <summary>
		/// The cancel argument is passed in and out, so a handler can set it and the caller sees
		/// the change.
		/// </summary>
		[DispId(271)]
		void NavigateError(
			[In, MarshalAs(UnmanagedType.IDispatch)] Object pDisp,
			[In] ref Object URL,
			[In] ref Object frame,
			[In] ref Object statusCode,
			[In, Out] ref Boolean cancel);
	}
	#endregion
}
