// Stand-in for the channel (third-party platform) SDK: only the channel id the program reads.
using System;

public class ThirdPartyPlatform {

	public static string ChannelId = "0";
}
