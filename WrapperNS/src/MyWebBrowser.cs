using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace WrapperNS
{
	/// <summary>
	/// A WebBrowser that raises NavigateError, which the WebBrowser control does not expose.
	/// </summary>
	public class MyWebBrowser : WebBrowser
	{
		private AxHost.ConnectionPointCookie mCookie;
		private WebBrowserEventSink mEvents;

		public event WebBrowserNavigateErrorEventHandler NavigateError;

		// Connects the sink to the browser's DWebBrowserEvents2 once its ActiveX control is created.
		[System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
		protected override void CreateSink()
		{
			base.CreateSink();
			mEvents = new WebBrowserEventSink(this);
			mCookie = new AxHost.ConnectionPointCookie(ActiveXInstance, mEvents, typeof(DWebBrowserEvents2));
		}

		[System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
		protected override void DetachSink()
		{
			if (mCookie != null)
			{
				mCookie.Disconnect();
				mCookie = null;
			}
			base.DetachSink();
		}

		// Without COM (as under Mono) no sink is connected and no page can be shown: that is told as
		// a navigation error when the browser is to be seen.
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (Visible && IsHandleCreated && mCookie == null)
			{
				OnNavigateError(new WebBrowserNavigateErrorEventArgs(Url == null ? null : Url.ToString(), null, 0, false));
			}
		}

		protected virtual void OnNavigateError(WebBrowserNavigateErrorEventArgs e)
		{
			if (NavigateError != null)
			{
				NavigateError(this, e);
			}
		}

		[ClassInterface(ClassInterfaceType.None)]
		private class WebBrowserEventSink : StandardOleMarshalObject, DWebBrowserEvents2
		{
			private readonly MyWebBrowser mBrowser;

			public WebBrowserEventSink(MyWebBrowser browser)
			{
				mBrowser = browser;
			}

			public void NavigateError(object pDisp, ref object URL, ref object frame, ref object statusCode, ref bool cancel)
			{
				WebBrowserNavigateErrorEventArgs e = new WebBrowserNavigateErrorEventArgs((string)URL, (string)frame, (int)statusCode, cancel);
				mBrowser.OnNavigateError(e);
				cancel = e.Cancel;
			}
		}
	}

	public class WebBrowserNavigateErrorEventArgs : EventArgs
	{
		public WebBrowserNavigateErrorEventArgs(string url, string frame, int statusCode, bool cancel)
		{
			Url = url;
			Frame = frame;
			StatusCode = statusCode;
			Cancel = cancel;
		}

		public string Url { get; private set; }
		public string Frame { get; private set; }
		public int StatusCode { get; private set; }
		public bool Cancel { get; set; }
	}
}
