/*
 * Event data for a device notification: the affected volumes and the kind of change, both set once
 * by the constructor.
 */
using System;
using System.Windows.Forms;

namespace NotifyDevice
{
	public class DeviceNotifyEventArgs : EventArgs
	{
		private readonly string[] _volumes;
		private readonly dn_ChangeType _changeType;

		public DeviceNotifyEventArgs(string[] volumes, dn_ChangeType changeType)
		{
			_volumes = volumes;
			_changeType = changeType;
		}

		/// <summary>
		/// Returns the array the caller passed in, so any later edits to that array remain visible
		/// here.
		/// </summary>
		public string[] Volumes { get { return _volumes; } }
		public dn_ChangeType ChangeType { get { return _changeType; } }
	}
}
