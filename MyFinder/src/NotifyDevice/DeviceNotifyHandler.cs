using System;

namespace NotifyDevice
{
	public delegate void DeviceNotifyHandler(object sender, DeviceNotifyEventArgs e);

	/// <summary>
	/// dbcv_flags de DEV_BROADCAST_VOLUME : DBTF_MEDIA (1), DBTF_NET (2).
	/// </summary>
	[Flags]
	public enum dn_ChangeType : int
	{
		None = 0,
		Media = 1,
		Net = 2
	}
}
