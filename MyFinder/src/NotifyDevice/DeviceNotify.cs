using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Security.Principal;

namespace NotifyDevice
{
	/// <summary>
	/// Represents a Notification of new device connected to the computer
	/// </summary>
	public class DeviceNotify : IDisposable
	{
		// Constants from m=dbt.h
		private const Int32 WM_DEVICECHANGE = 0x219;
		private const Int32 DBT_DEVICEARRIVAL = 0x8000;
		private const Int32 DBT_DEVICEREMOVECOMPLETE = 0x8004;
		private const Int32 DBT_DEVTYP_VOLUME = 2;

		// Structures for marshalling
		[StructLayout(LayoutKind.Sequential)]
		public struct DEV_BROADCAST_HDR
		{
			/// <summary>
			/// Read first because every broadcast begins with this header; only a volume type may
			/// be reinterpreted as the larger volume structure.
			/// </summary>
			public Int32 dbch_size;
			public Int32 dbch_devicetype;
			public Int32 dbch_reserved;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct DEV_BROADCAST_VOLUME
		{
			public Int32 dbcv_size;
			public Int32 dbcv_devicetype;
			public Int32 dbcv_reserved;
			/// <summary>
			/// Bit 0 is drive A, bit 1 is B, and so on.
			/// </summary>
			public Int32 dbcv_unitmask;
			public Int32 dbcv_flags;
		}
		
		/// <summary>
		/// Event or that must be fired when a msot specific drive is inserted/Removed
		/// </summary>
		public event DeviceNotifyHandler DeviceArrival;
		/// <summary>
		/// Event or that must be fired when a msot specific drive is Completed Removed
		/// </summary>
		public event DeviceNotifyHandler DeviceRemoveComplete;

		/// <summary>
		/// Public comstructor
		/// </summary>
		public DeviceNotify()
		{
			
		}

		/// <summary>
		/// get an string array with all drives implied into the transmitted mask
		/// </summary>
		/// <param name="unitMask">mask with drives</param>
		/// <returns>string array of all drives from mask</returns>
		private string[] GetDrives(int unitMask)
		{
			

			StringCollection sc;
			Int32 j;
			try
			{
				sc = new StringCollection();
				j = 0;
				// loop through 32 bits of number checking for flags
				do
				{
					// For example, mask 0x14 (binary 10100) sets bits 2 and 4 and yields "C" and
					// "E", letters without a colon.
					if (unitMask % 2 != 0)
					{					
						sc.Add(((char)(j + 65)).ToString());
					}
                    unitMask >>= 1;
					if (unitMask == 0) break;
					++j;
				} while (j < 26);
				if (sc.Count != 0)
				{
					string[] drives = new string[sc.Count];
					sc.CopyTo(drives, 0);

					sc = null;
					return drives;
				}
				else
					sc = null;
			}
			catch (Exception exc)
			{
			}
			// With no bits set, or on any error, the result is null rather than an empty array.
			return null;
		}


		/// <summary>
		/// Procesing messages of windows from the constructor of this object
		/// </summary>
		/// <param name="m">the message processed</param>
		public void ProcessDeviceChange(ref Message m)
		{
			
			try
			{
				// m.Msg is not checked, so the caller must pass only WM_DEVICECHANGE messages.
				// LParam is read only when the matching event has subscribers.
				if (m.WParam.ToInt32() == DBT_DEVICEARRIVAL && DeviceArrival!= null)
				{


					DEV_BROADCAST_HDR v = (DEV_BROADCAST_HDR)Marshal.PtrToStructure(m.LParam, typeof(DEV_BROADCAST_HDR));

					if (v.dbch_devicetype == DBT_DEVTYP_VOLUME)
					{
						DEV_BROADCAST_VOLUME vol = (DEV_BROADCAST_VOLUME)Marshal.PtrToStructure(m.LParam, typeof(DEV_BROADCAST_VOLUME));
						// args is created with the name of drive implied and the type of change
						DeviceNotifyEventArgs args = new DeviceNotifyEventArgs(GetDrives(vol.dbcv_unitmask), (dn_ChangeType)vol.dbcv_flags);

						// Fire event
						DeviceArrival(this, args);
						args = null;
						
					}

				}
				else if (m.WParam.ToInt32() == DBT_DEVICEREMOVECOMPLETE && DeviceRemoveComplete != null)
				{

					DEV_BROADCAST_HDR v = (DEV_BROADCAST_HDR)Marshal.PtrToStructure(m.LParam, typeof(DEV_BROADCAST_HDR));

					if (v.dbch_devicetype == DBT_DEVTYP_VOLUME)
					{
						DEV_BROADCAST_VOLUME vol = (DEV_BROADCAST_VOLUME)Marshal.PtrToStructure(m.LParam, typeof(DEV_BROADCAST_VOLUME));
						// args is created with the name of drive implied and the type of change
						DeviceNotifyEventArgs args = new DeviceNotifyEventArgs(GetDrives(vol.dbcv_unitmask), (dn_ChangeType)vol.dbcv_flags);

						// Fire event
						DeviceRemoveComplete(this, args);
						args = null;

					}

				}
			}
			catch (Exception exc)
			{
			}



		}

		#region IDisposable

		// Implement IDisposable.
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		// disposing is true if called by the Dispose method and 
		// false if called by the destructor(finalizer).
		/// <summary>
		/// A virtual method for Dispose
		/// </summary>
		/// <param name="disposing"></param>
		protected virtual void Dispose(bool disposing) { }

		/// <summary>
		/// Interface Destructor
		/// </summary>
		~DeviceNotify() { Dispose(); }

		#endregion
		
	}
	
}
