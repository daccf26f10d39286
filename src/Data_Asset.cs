/*
 * Enumerations list the asset bundles of the common, menu and game groups that ASSETTYPE selects.
 * Each list starts at 0 and ends in MAX, so every name's value is its index and MAX is the count.
 * A last enum names the INIT, FINISH and UNLOAD stages of asset delegates.
 */
using UnityEngine;

public enum ASSETTYPE { COMMON, MENU, GAME }
public enum ASSETCOMMON
{
	c_cardpack = 0,
	c_cheer,
	c_dbfile,
	c_equip_image2d,
	c_equip_image3d,
	c_image,
	c_playercard,
	c_playercard_img,
	c_playeritem,
	c_popup,
	c_skin_bat,
	c_skin_cap,
	c_skin_face,
	c_skin_glove,
	c_skin_hand,
	c_skin_helmet,
	c_skin_homerun,
	c_skin_uniform,
	c_sound_effect,
	c_teamlogo,
	c_sound_mgvoice,
	MAX,
}

public enum ASSETMENU
{
	m_image = 0,
	m_market,
	m_popup,
	m_sound_mbg,
	m_sound_effect,
	m_buff,
	m_challenge_image,
	MAX,
}

public enum ASSETGAME
{
	g_game = 0,
	g_image,
	g_playerspecial_kr_pitcher,
	g_playerspecial_kr_batter,
	g_prefabs,
	g_skin_catcher,
	g_skin_fielder,
	g_skin_runner,
	g_skybox2,
	g_sound_env,
	g_sound_expain,
	g_sound_gbg,
	g_sound_effect,
	g_stadium3,
	g_batter_ani,
	MAX,
}


public enum ASSETDELEGATE_TYPE {
	INIT,
	FINISH,
	UNLOAD,
}
