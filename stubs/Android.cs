// Stand-ins for the phone: the Android native plug-in (AndroidNativeFunctions) and the vibration
// plug-in (Vibration). The phone is online unless OFFLINE=1; toasts and vibrations are printed.
using System;

public static class AndroidNativeFunctions
{
	public static bool isConnectInternet() { return Environment.GetEnvironmentVariable("OFFLINE") != "1"; }
	public static void ShowToast(string message) { Console.WriteLine("Toast: " + message); }
}

public static class Vibration
{
	public static void Vibrate(long milliseconds) { Console.WriteLine("Vibration: " + milliseconds + " ms"); }
}
