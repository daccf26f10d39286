/*
 * Declares two popup flag sets, and a struct that ties an int key to a popup object and its event
 * callback.
 */
using UnityEngine;
using Util;
using Network;

namespace Util
{
    public enum ePopup_MKState
    {
        /// <summary>
        /// Zero is the default, so an unset state reads as MK_Non.
        /// </summary>
        MK_Non = 0,
        MK_HR_FriendInvite,   //홈런친구 초대
        MK_HR_FriendKakao,  //카카오 초대
        MK_VerifiPopup, // 본인인증 팝업
    }
    #region Popup Textup Flag
    public enum ePopup_TextUp
    {
        _Ok=0,
        _InviteCheck,
        _FriendInvite,
        _PvPReMatch,
        _PvPReMatch_Cancel,
        _Indicator
    }
    /// <summary>
    /// 팝업 빠른접근 리스트
    /// </summary>
    public struct stPOPUPLIST
    {
        /// <summary>
        /// A default entry holds key 0, with null object and event.
        /// </summary>
        public int nKey;
        public GameObject pObject;
        public PopupCtrl.SelectIconDelegate pEvent;
    }
    #endregion
}
