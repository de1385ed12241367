/* Stand-in for the device-info plugin: connected when any network interface other than loopback is up. */
using System.Net.NetworkInformation;

public static class Device
{
	public static bool IsConnected()
	{
		foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
		{
			if (ni.OperationalStatus == OperationalStatus.Up && ni.NetworkInterfaceType != NetworkInterfaceType.Loopback)
			{
				return true;
			}
		}
		return false;
	}
}
