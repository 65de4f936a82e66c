// Stand-in for AxctlUSBHID (the USB magnetic card reader's ActiveX control): a device, so a plain control that reads no card.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace AxctlUSBHID
{
	/// <summary>
	/// Holds the port state; with no reader attached no swipe arrives, so CardData stays empty and the screens take a
	/// typed card number instead.
	/// </summary>
	public class AxUSBHID : Control, ISupportInitialize
	{
		public AxHost.State OcxState { get; set; }
		public bool PortOpen { get; set; }
		public string CardData { get; private set; }

		public event EventHandler CardDataChanged;
		public event EventHandler CardDataError;

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
