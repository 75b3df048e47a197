// Stand-in for the TalkingData analytics SDK: calls are only logged.
using System;

public class TalkingDataGA {

	public static void DoCallAD(string s) {
		Console.Error.WriteLine("TalkingDataGA.DoCallAD " + s);
	}

	public static void DoSDKCallQuit() {
		Console.Error.WriteLine("TalkingDataGA.DoSDKCallQuit");
	}
}
