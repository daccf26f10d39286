/*
 * Names the background assets as shared static strings, so callers load backgrounds through these
 * fields.
 */
using UnityEngine;

public class LoadAssetStr
{
	public static string BG_PITCHER_VIEW = "Pitcher_view";
	public static string BG_BATTER_VIEW  = "Batter_view";
	public static string BG_HOMERUN		 = "bg_homerun";
	public static string BG_MATCH		 = "bg_match";
	public static string BG_STADIUM		 = "bg_stadium";
	public static string BG_SINGLEMODE	 = "bg_singlemode";
	public static string BG_LIVEMODE	 = "bg_livemode";
}
