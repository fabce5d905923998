/*
 * Global static holder for the ad configuration strings, the shared SDKControl, and the more-app
 * list that splControl fills from SDK data.
 */
using UnityEngine;
using SDK.Api;
using System.Collections.Generic;

public class ConstantSdk
{
	public static string BANNER_ID="";
	public static string AD_INTERSTITIAL_ID="";
	public static string CROSS_PLOMOTION_TIMEID="0";
	public static string DRAW_AD_HTML="";
	public static string AD_VIDEO_ID="";
	public static string sdkId="YOUR_SDK_ID";
	public static int SIZE_BANNER=0;
	public static SDKControl sdkControl;
	public static List<MoreAppObject> listMoreApp;
}
