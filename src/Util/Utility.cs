/*
 * Collects shared helpers behind one lazily built Utility instance: byte packing, percent rolls,
 * NGUI text formatting, reward and grade names, angle math, scene changes, bundle textures and
 * XOR-masked number storage. Most of the code handles SeldeTra and Google Play SDK callbacks, and
 * each login success fires the next request: initialize, auto sign-in, own user info, then friends
 * info. Invite and social-point sends run as loops over fields in Net_Data and
 * Net_FriendManagement. m_nHelpAndBoastSend names the send in flight, m_nKakaoSendMax and
 * m_nKakaoSendLoop count progress, and bSelected marks friends still waiting. Each SendMessage
 * result starts the next send or resets these fields, so they must be set before the first send.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using Data_Base;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using File_Mgr;
using LitJson;
using Network;
using Network_Web;
using UIManager;
using System.Security.Cryptography;
using System.Text;
using BpJsonUnity;

namespace Util
{
    /// <summary>
    /// Mixes instance members, reached through GetInstance, with static members that are called
    /// directly. Apart from the gauge and the key string below, neither kind holds its own state;
    /// both read and write shared singletons such as Net_Data, Database, UserInfo and
    /// BpTextResourceManager.
    /// </summary>
    public class Utility
    {
        /// <summary>
        /// Gauge that moves in timed steps. SetTime raises m_nPatternLoop by one once per m_fSpeed
        /// seconds of Time.time, and Move turns the current pattern and step into a scale value.
        /// Call Clear first to pick the pattern and reset the step.
        /// </summary>
        public struct stGAGE_MOVE
        {
            /// <summary>
            /// Time.time deadline for the next step. Clear sets it to 0, so the first SetTime call
            /// steps at once as soon as Time.time is above zero.
            /// </summary>
            public float m_fNextTime;
            public float m_fSpeed;
            /// <summary>
            /// Row of Move's table. Patterns 0, 3 and 4 give a flat 0.6, pattern 1 climbs, and
            /// pattern 2 falls and climbs back; any other value makes Move return 0.
            /// </summary>
            public int m_nPattern;
            /// <summary>
            /// Step counter raised by SetTime. It never wraps or resets outside Clear, so patterns
            /// 1 and 2 settle on their last value, 1.2, once past their final listed step.
            /// </summary>
            public int m_nPatternLoop;
            public bool m_bRevers;
            /// <summary>
            /// Resets the step to 0 under pattern nPattern. At 0.08 s a step and 60 frames a
            /// second, the step rises about every fifth frame when Move is called each frame.
            /// </summary>
            public void Clear(int nPattern)
            {
                m_fNextTime = 0;
                m_fSpeed = 0;
                m_nPattern = nPattern;
                m_nPatternLoop = 0;
                // Each step lasts 0.08 seconds, about 12.5 steps a second. This is the speed Clear
                // leaves, replacing the 0 written before it.
                m_fSpeed = 0.08f;
                m_bRevers = false;
            }

            /// <summary>
            /// Calls SetTime before reading the step, so the value returned includes any step taken
            /// on this call. Trace for pattern 1 after Clear(1): the first call moves the step to 1
            /// and returns 0.6. Steps 1–3 give 0.6, 4–8 give 0.8 and 9–10 give 1.0. From step 11,
            /// about 0.8 s later at 0.08 s a step, the value holds at 1.2.
            /// </summary>
            public float Move()
            {
                SetTime();
                switch (m_nPattern)
                {
                    case 0:
                        return 0.6f;
                    case 1:
                        // The ranges run back to back from 0, so every non-negative step falls in
                        // exactly one branch, and the final else covers every step from 11 up.
                        if ((m_nPatternLoop >= 0) && (m_nPatternLoop <= 3))
                        {
                                return 0.6f;
                        }
                        else if ((m_nPatternLoop >= 4) && (m_nPatternLoop <= 8))
                        {
                                return 0.8f;
                        }
                        else if ((m_nPatternLoop >= 9) && (m_nPatternLoop <= 10))
                        {
                                return 1.0f;
                        }
                        else
                        {
                                return 1.2f;
                        }
                    case 2:
                        // Pattern 2 is a dip. It gives 1.2 for steps 0–1, drops by 0.1 a step to
                        // 0.8 at step 5, and holds a 0.4 floor for steps 6–12. It then climbs back
                        // through 0.6, 0.8, 1.0 and 1.1, and holds 1.2 from step 17 on.
                        if ((m_nPatternLoop >= 0) && (m_nPatternLoop <= 1))
                        {
                                return 1.2f;
                        }
                        else if (m_nPatternLoop == 2)
                        {
                                return 1.1f;
                        }
                        else if (m_nPatternLoop == 3)
                        {
                                return 1.0f;
                        }
                        else if (m_nPatternLoop == 4)
                        {
                                return 0.9f;
                        }
                        else if (m_nPatternLoop == 5)
                        {
                                return 0.8f;
                        }
                        else if ((m_nPatternLoop >= 6) && (m_nPatternLoop <= 12))
                        {
                                return 0.4f;
                        }
                        else if (m_nPatternLoop == 13)
                        {
                                return 0.6f;
                        }
                        else if (m_nPatternLoop == 14)
                        {
                                return 0.8f;
                        }
                        else if (m_nPatternLoop == 15)
                        {
                                return 1.0f;
                        }
                        else if (m_nPatternLoop == 16)
                        {
                                return 1.1f;
                        }
                        else
                        {
                                return 1.2f;
                        }
                    case 3:
                        return 0.6f;
                    case 4:
                        return 0.6f;
                }

                // Reached only for a pattern outside 0–4.
                return 0f;
            }

            /// <summary>
            /// The next deadline is counted from the current time, not from the old deadline, so a
            /// long stall adds one step rather than a catch-up burst. A one-second frame hitch
            /// moves the step by one, not by twelve.
            /// </summary>
            public void SetTime()
            {
                if (Time.time > m_fNextTime)
                {
                    m_fNextTime = Time.time + m_fSpeed;
                    m_nPatternLoop++;
                }
            }
        }

        /// <summary>
        /// Built on the first GetInstance call and never cleared. m_stGage_Move and every instance
        /// method therefore share one object for the life of the program.
        /// </summary>
        private static Utility pInstance = null;
        /// <summary>
        /// Public gauge state on the shared instance. A caller that clears it resets it for every
        /// other user of the instance.
        /// </summary>
        public Utility.stGAGE_MOVE m_stGage_Move;
        /// <summary>
        /// BPEncrypt_Base64 adds these characters to the bytes and BPDecrypt_Base64 subtracts them.
        /// Text encrypted under one key string only comes back under the same string, so changing
        /// it makes all earlier ciphertext unreadable.
        /// </summary>
        private static String m_nClientKey = "CLIENT_KEY_HERE_";

        /// <summary>
        /// Creates the shared instance on the first call and returns that same object on every
        /// later call.
        /// </summary>
        public static Utility GetInstance()
        {
            if (pInstance == null)
                pInstance = new Utility();
            return pInstance;
        }

        #region BYTE 변환
        /// <summary>
        /// Writes one byte at buf_idx; masking a byte with 0xff changes nothing.
        /// </summary>
        public void WriteByte(byte[] buf, int buf_idx, byte val)
        {
            buf[buf_idx] = (byte)((val) & 0x00ff);
        }

        /// <summary>
        /// Writes little-endian: the low byte goes to buf_idx and the high byte to buf_idx + 1. For
        /// example, 0x1234 writes 0x34 then 0x12, and -2 (0xFFFE) writes 0xFE, 0xFF. The high byte
        /// is written first, so a buffer without room for buf_idx + 1 throws
        /// IndexOutOfRangeException before anything changes.
        /// </summary>
        public void WriteShort(byte[] buf, int buf_idx, short val)
        {
            buf[buf_idx + 1] = (byte)((val >> 8) & 0x00ff);
            buf[buf_idx] = (byte)((val) & 0x00ff);
        }

        /// <summary>
        /// Same little-endian order over four bytes, with the highest written first, so an
        /// undersized buffer throws before any write. For example, 0x12345678 becomes 78 56 34 12
        /// from buf_idx. -1 becomes FF FF FF FF, because the arithmetic shift copies the sign bit
        /// and the mask keeps only the low eight bits.
        /// </summary>
        public void WriteInt(byte[] buf, int buf_idx, int val)
        {
            buf[buf_idx + 3] = (byte)((val >> 24) & 0x00ff);
            buf[buf_idx + 2] = (byte)((val >> 16) & 0x00ff);
            buf[buf_idx + 1] = (byte)((val >> 8) & 0x00ff);
            buf[buf_idx] = (byte)((val) & 0x00ff);
        }

        /// <summary>
        /// Buffer.BlockCopy counts offsets and count in bytes, not elements, and both arrays must
        /// hold primitive types. Copying two ints therefore needs a count of 8.
        /// </summary>
        public void WriteStream(System.Array src, int srcOffset, System.Array dst, int dstOffset, int count)
        {
            Buffer.BlockCopy(src, srcOffset, dst, dstOffset, count);
        }

        /// <summary>
        /// Reads the first two bytes little-endian, the inverse of WriteShort. {0x34, 0x12} gives
        /// 0x1234. {0xFF, 0xFF} gives 0xFFFF, which the cast to short turns into -1.
        /// </summary>
        public short ByteToShort(byte[] data)
        {
            return (short)((data[1]& 0xFF) << 8 | (short)(data[0]& 0xFF));
        }

        /// <summary>
        /// Inverse of WriteInt over data[0..3]. {0x78, 0x56, 0x34, 0x12} gives 0x12345678. A top
        /// byte of 0x80 or more sets the sign bit, so {0, 0, 0, 0x80} gives int.MinValue.
        /// </summary>
        public int ByteToInt(byte[] data)
        {
            return (data[3]& 0xFF) << 24 | (data[2]& 0xFF) << 16 | (data[1]& 0xFF) << 8 | data[0]& 0xFF;
        }

        /// <summary>
        /// Like ByteToShort, but reads data[start] and data[start + 1], so one buffer can hold
        /// several packed fields.
        /// </summary>
        public short ByteToShort(byte[] data, int start)
        {
            return (short)((data[start + 1]& 0xFF) << 8 | (short)(data[start + 0]& 0xFF));
        }

        /// <summary>
        /// Like ByteToInt, but reads from data[start] to data[start + 3]; start + 3 must lie inside
        /// the array.
        /// </summary>
        public int ByteToInt(byte[] data, int start)
        {
            return (data[start + 3]& 0xFF) << 24 | (data[start + 2]& 0xFF) << 16 | (data[start + 1]& 0xFF) << 8 | data[start + 0]& 0xFF;
        }

        /// <summary>
        /// Integer Random.Range excludes its upper bound, so the roll is 0–99. For rand between 0
        /// and 100 the chance is exactly rand in 100: rand 30 wins on rolls 0–29. A rand of 0 or
        /// less never wins, and 100 or more always wins.
        /// </summary>
        public static bool RandRatio(int rand)
        {
            // rand : 백분율 확률
            int MyRand = UnityEngine.Random.Range(0, 100);

            if (MyRand < rand)
                return true;

            return false;
        }

        /// <summary>
        /// Rolls 1 to ratemax - 1, because integer Range excludes the upper bound, and wins below
        /// rand, so rand - 1 of the ratemax - 1 values win. For example, rand 10 and ratemax 1001
        /// give values 1–1000, of which 1–9 win, a 0.9% chance.
        /// </summary>
        public static bool RandRatioCustomize(int rand, int ratemax)
        {
            // rand : 백분율 확률
            int MyRand = UnityEngine.Random.Range(1, ratemax);

            if (MyRand < rand)
                return true;

            return false;
        }

        /// <summary>
        /// Float Random.Range includes both ends, so the roll is 0.0–100.0 and the chance is about
        /// rand percent. A rand of 12.5 wins about one time in eight.
        /// </summary>
        public static bool RandRatio(float rand)
        {
            // rand : 백분율 확률
            float MyRand = UnityEngine.Random.Range(0.0f, 100.0f);
            if (MyRand < rand)
                return true;

            return false;
        }

        /// <summary>
        /// Float roll from 1.0 to ratemax inclusive that wins below rand, so the chance is about
        /// (rand - 1) / (ratemax - 1). For example, rand 11 and ratemax 101 give 10 / 100, a 10%
        /// chance. A rand of 1 or less never wins.
        /// </summary>
        public static bool RandRatioCustomize(float rand, float ratemax)
        {
            // rand : 백분율 확률
            float MyRand = UnityEngine.Random.Range(1.0f, ratemax);
            if (MyRand < rand)
                return true;

            return false;
        }
        #endregion

        /// <summary>
        /// Turns each 15-character tag into an NGUI color tag. A tag is @#CR followed by three
        /// 3-digit decimal fields with one separator character between them; for example,
        /// '@#CR255,128,000' becomes '[FF8000]'. Replace swaps every copy of the same tag at once,
        /// and the loop runs until no tag is left. A tag that is cut short or holds non-digits
        /// makes Substring or int.Parse throw.
        /// </summary>
        public string ChangeStringColorFormat(string _text)
        {
            string pre_String = string.Empty;
            string sucess_String = string.Empty;
            while (_text.IndexOf("@#CR") > -1)
            {
                // Takes the fixed 15 characters from the first tag found. The digits sit at
                // offsets 4, 8 and 12; offsets 7 and 11 are skipped whatever they hold.
                pre_String = _text.Substring(_text.IndexOf("@#CR"), 15);
                sucess_String = "[" + ToHexString(int.Parse(pre_String.Substring(4, 3)))
                    + ToHexString(int.Parse(pre_String.Substring(8, 3)))
                    + ToHexString(int.Parse(pre_String.Substring(12, 3))) + "]";
                _text = _text.Replace(pre_String, sucess_String);
            }
            // Converts each literal backslash-n pair into a real newline. One Replace clears them
            // all and creates no new pair, so the loop ends after its first pass.
            while (_text.IndexOf("\\n") > -1)
            {
                _text = _text.Replace("\\n", "\n");
            }
            return _text;
        }

        /// <summary>
        /// BitConverter returns the int's bytes in machine order, so on a little-endian machine the
        /// first two hex characters are the low byte. For example, 255 gives 'FF000000' and returns
        /// 'FF', while 300 (0x12C) returns '2C'. Only values 0–255 come back as their own channel
        /// value.
        /// </summary>
        public string ToHexString(int nor)
        {
            byte[] bytes = BitConverter.GetBytes(nor);
            string returnString = string.Empty;
            for (int index = 0; index < bytes.Length; index++)
            {
                returnString += bytes[index].ToString("X2");
            }
            return returnString.Substring(0, 2);
        }

        /// <summary>
        /// Inserts a comma before every three-digit group, counting from the right. Each pass adds
        /// one comma, so group k is inserted at the current length minus 3k minus the k - 1 commas
        /// already added. Trace for '1234567': pass 1 inserts at 7 - 3 = 4, giving '1234,567'; pass
        /// 2 inserts at 8 - 7 = 1, giving '1,234,567'; the value is then 1 and the loop stops. Text
        /// that is not a whole number makes long.Parse throw.
        /// </summary>
        public static string ChangeStringCommaFormat(string _text)
        {
            long value = long.Parse(_text);
            int chkFormat = 1;
            while (value / 1000 > 0)
            {
                _text = _text.Insert(_text.Length - ((chkFormat * 3) + (chkFormat - 1)), ",");
                value = value / 1000;
                chkFormat++;
            }
            return _text;
        }

        /// <summary>
        /// Formats the int as plain digits first so ChangeStringCommaFormat can group them: 1500
        /// becomes '1,500', and 999 stays '999'.
        /// </summary>
        public static string GetPriceString(int price)
        {
            return ChangeStringCommaFormat(string.Format("{0}", price));
        }

        /// <summary>
        /// Builds a display name for one reward from a text key with the index or count filled in.
        /// EQUIPMENT and USEITEM index straight into Database's item tables, so an index outside
        /// them throws. BACKGROUND, Card_UniForm and unlisted types return an empty string.
        /// </summary>
        public static string GetItemName(int _type, int _index, int _count)
        {
            String sItemName = String.Empty;
            switch (_type)
            {
                case (int)EnumList.REWARD_TYPE.MYPLAYER:
                    // MYPLAYER fills its text with _index, while CASH and MAGU below fill theirs
                    // with _count, so callers must put the amount in the field each case reads.
                    sItemName = BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text0", _index);
                    break;
                case (int)EnumList.REWARD_TYPE.EQUIPMENT:
                    sItemName = BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text1", Database.GetInstance().m_stEquipItemInfo[_index].strName);
                    break;
                case (int)EnumList.REWARD_TYPE.USEITEM:
                    sItemName = BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text1", Database.GetInstance().m_stUseItemInfo[_index].strName);
                    break;
                case (int)EnumList.REWARD_TYPE.BACKGROUND:
                    break;
                case (int)EnumList.REWARD_TYPE.Card_UniForm:
                    break;
                case (int)EnumList.REWARD_TYPE.CASH:
                    sItemName = BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text3", _count); //캐쉬
                    break;
                case (int)EnumList.REWARD_TYPE.MAGU:
                    sItemName = BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text4", _count);
                    break;
                default:
                    break;
            }
            return sItemName;
        }

        /// <summary>
        /// 뽑기 시스템 보상리스트에서 아이템리스트 결과(ST_REWARD_INFO) 정보를 입력받아 스트링을 반환.
        /// </summary>
        public static string GetItemBasicName(ST_REWARD_INFO _info, int _text = 0, bool bMI = false)
        {
            return GetItemBasicName(_info.nType, _info.nIndex, _info.nCount, _text, bMI);
        }

        /// <summary>
        /// Builds the name plus a count suffix; the suffix appears only when _count is 2 or more.
        /// The '{0} {1}' format always adds the space, so a single reward ends in a trailing space.
        /// For MYPLAYER, CASH, MAGU and SOCIALPOINT the amount shown is _index, and with bMI set it
        /// is the bare number. For example, CASH with _index 500 and bMI false gives Utility_text6
        /// filled with 500, followed by ' '.
        /// </summary>
        public static string GetItemBasicName(int _type, int _index, int _count = 0, int _text = 0, bool bMI = false)
        {
            string count = (_count < 2) ? string.Empty : BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text2", _count);
            string report = string.Empty;
            switch (_type)
            {
                case (int)EnumList.REWARD_TYPE.MYPLAYER:
                    // With bMI set, both _text branches produce the same bare number. _text only
                    // matters when bMI is false: 0 picks Utility_text5 and any other value picks
                    // Utility_text28.
                    if (bMI)
                    {
                        if (_text == 0)
                        {
                            report = string.Format("{0}", _index);
                        }
                        else
                        {
                            report = string.Format("{0}", _index);
                        }
                    }
                    else
                    {
                        if (_text == 0)
                        {
                            report = BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text5", _index);
                        }
                        else
                        {
                            report = BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text28", _index);
                        }
                    }
                    break;
                case (int)EnumList.REWARD_TYPE.EQUIPMENT:
                    // Equipment and use-item names come straight from Database with no text key,
                    // so these types ignore both bMI and _text.
                    report = Database.GetInstance().m_stEquipItemInfo[_index].strName;
                    break;
                case (int)EnumList.REWARD_TYPE.USEITEM:
                    report = Database.GetInstance().m_stUseItemInfo[_index].strName;
                    break;
                case (int)EnumList.REWARD_TYPE.BACKGROUND:
                    break;
                case (int)EnumList.REWARD_TYPE.Card_UniForm:                
                    break;
                case (int)EnumList.REWARD_TYPE.CASH:
                    if (bMI)
                    {
                        report = string.Format("{0}", _index);
                    }
                    else
                    {
                        report = BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text6", _index); //캐쉬
                    }
                    break;
                case (int)EnumList.REWARD_TYPE.MAGU:
                    if (bMI)
                    {
                        report = string.Format("{0}", _index);
                    }
                    else
                    {
                        report = BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text7", _index);
                    }
                    break;
                case (int)EnumList.REWARD_TYPE.SOCIALPOINT:
                    if (bMI)
                    {
                        report = string.Format("{0}", _index);
                    }
                    else
                    {
                        report = BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text8", _index);
                    }
                    break;
                default:
                    break;
            }

            return string.Format("{0} {1}", report, count);
        }

        /// <summary>
        /// Builds the colored bonus line for one batter stat in a homerun game. The weather factor
        /// day_wh scales the batter's POWER and CONTACT values, and a matching homerun uniform adds
        /// flat points. The sign of the total picks green '+' or red '-' text, and a total of 0
        /// returns an empty string. _pow selects the power result; otherwise the contact result is
        /// returned.
        /// </summary>
        public static string GetHomerunAddString(bool _pow, BatterInfo _bat, int _uniform)
        {
            float day_wh = 0f;
            // day_wh pairs the game's weather with the batter's own weather. Above 1 the stat
            // gains, below 1 it loses, and exactly 1 leaves it unchanged before any uniform
            // points.
            day_wh = Database.GetInstance().DB_Get_Weather(Net_Data.GetInstance().m_stHomerunGameInfo.weather, _bat.weather);
            int _batpow = (int)(_bat.get_HomerunValue(EnumList.POTENTIAL_TYPE.POWER));
            int _batcon = (int)(_bat.get_HomerunValue(EnumList.POTENTIAL_TYPE.CONTACT));
            int pow = 0;
            int con = 0;
            // Default suffix for both stats. It stays in use whenever no uniform option below
            // replaces it, including when only the weather changes the stat.
            string _powtext = BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text9");
            string _context = BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text9");
           
            int i = 0;    
            int uniformSlot=-1;
            // Only a uniform number of 1 or more is looked up; 0 or below skips every uniform
            // bonus and leaves uniformSlot at -1.
            if (_uniform - 1 > -1)
            {
                for (i = 0; i < Net_Data.GetInstance().m_stHomerunUniform.Count; i++)
                {
                    // Homerun uniform entries are compared after subtracting 30000 from nIndex.
                    // The first entry whose result equals _uniform is used, and uniformSlot stays
                    // -1 when none matches.
                    if (Net_Data.GetInstance().m_stHomerunUniform[i].nIndex-30000 == _uniform)
                {
                        uniformSlot = i;
                        break;   
                    }
                        
                }
                // Option slot 1 is checked before slot 2, so if both slots hold
                // CONTROL_ABILITY_OFFENSIVE only nValue1 counts. The suffix becomes Utility_text11
                // when day_wh is above 1 and Utility_text12 otherwise.
                if (uniformSlot > -1 && Net_Data.GetInstance().m_stHomerunUniform[uniformSlot].nValueType1 == (int)EnumList.TYPE_USEOPTION_NUM.CONTROL_ABILITY_OFFENSIVE)
                {
                    pow = Net_Data.GetInstance().m_stHomerunUniform[uniformSlot].nValue1;
                    if (day_wh > 1f)
                    {
                        _powtext = BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text11");
                    }
                    else
                    {
                        _powtext = BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text12");
                    }
                }
                else if (uniformSlot > -1 && Net_Data.GetInstance().m_stHomerunUniform[uniformSlot].nValueType2 == (int)EnumList.TYPE_USEOPTION_NUM.CONTROL_ABILITY_OFFENSIVE)
                {
                    pow = Net_Data.GetInstance().m_stHomerunUniform[uniformSlot].nValue2;
                    if (day_wh > 1f)
                    {
                        _powtext = BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text11");
                    }
                    else
                    {
                        _powtext = BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text12");
                    }
                }

                // The same two-slot check for CONTROL_ABILITY_BATTING feeds the contact bonus. One
                // uniform can give both bonuses when each slot holds one of the two types.
                if (uniformSlot > -1 && Net_Data.GetInstance().m_stHomerunUniform[uniformSlot].nValueType1 == (int)EnumList.TYPE_USEOPTION_NUM.CONTROL_ABILITY_BATTING)
                {
                    con = Net_Data.GetInstance().m_stHomerunUniform[uniformSlot].nValue1;
                    if (day_wh > 1f)
                    {
                        _context = BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text11");
                    }
                    else
                    {
                        _context = BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text12");
                    }
                }
                else if (uniformSlot > -1 && Net_Data.GetInstance().m_stHomerunUniform[uniformSlot].nValueType2 == (int)EnumList.TYPE_USEOPTION_NUM.CONTROL_ABILITY_BATTING)
                {
                    con = Net_Data.GetInstance().m_stHomerunUniform[uniformSlot].nValue2;
                    if (day_wh > 1f)
                    {
                        _context = BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text11");
                    }
                    else
                    {
                        _context = BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text12");
                    }
                }
            }           
            
            // The weather gain is the scaled value minus the base, truncated toward zero, plus the
            // flat uniform points. For example, power 80, day_wh 1.1 and uniform 5 give (int)(88.0
            // - 80) + 5 = 13, shown as a green '+ 13'. With day_wh 0.9 and no uniform, (int)(72 -
            // 80) = -8 is shown as a red '- 8'.
            int nPower = (int)(_batpow * day_wh - _batpow) + pow;
            int nContact = (int)(_batcon * day_wh - _batcon) + con;
            // Applies when slot 1 of the uniform is HR_UNIFORM_TABLE_GET_WEATHER_ADV_ALWAYS and
            // the weather gives no gain (day_wh of 1 or below). Both totals are then replaced by
            // the uniform's own boost of nValue1 percent, and the flat points are dropped. For
            // example, nValue1 10 and power 80 give (int)(80 * 1.1 - 80) = 8.
            if (uniformSlot > -1 && Net_Data.GetInstance().m_stHomerunUniform[uniformSlot].nValueType1 == (int)EnumList.HR_UNIFORM_TABLE.HR_UNIFORM_TABLE_GET_WEATHER_ADV_ALWAYS && day_wh <= 1f)
            {
                float item_sc = 1f + Net_Data.GetInstance().m_stHomerunUniform[uniformSlot].nValue1* 0.01f;
                nPower = (int)(_batpow * item_sc - _batpow);
                nContact = (int)(_batcon * item_sc - _batcon);
            }

            if (_pow)
            {
                // '[00ff00]' and '[ff0000]' with the closing '[-]' are NGUI color tags. A negative
                // total is shown as its positive value after a '-' sign.
                if (nPower > 0)
                    return string.Format("[00ff00]+ {0}{1}[-]", nPower, _powtext);
                else if (nPower == 0)
                    return string.Empty;
                else
                    return string.Format("[ff0000]- {0}{1}[-]", nPower * -1, _powtext);
            }
            else
            {
                if (nContact > 0)
                    return string.Format("[00ff00]+ {0}{1}[-]", nContact, _context);
                else if (nContact == 0)
                    return string.Empty;
                else
                    return string.Format("[ff0000]- {0}{1}[-]", nContact * -1, _context);
            }
        }

        // 소모성 아이템 (애니메이션 타입)
        public bool DB_Use_CardItemCheck(int i, bool bHave = true)
        {
            // Says whether an item belongs to the listed set of consumables. With bHave true, i is
            // a slot in the user's stUseItem list and the item id is read from that slot; with
            // bHave false, i is already the item id. Every id not listed below returns false, so a
            // new consumable of this kind needs its own case here.
            int idx = i;
            if (bHave)
            {
                // Slot lookup: i must be a valid index into stUseItem, or this throws.
                idx = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[i].nIdx;
            }
            else
            {
                idx = i;
            }

            switch (idx)
            {
                // 선투체력, 후투체력                
                case (int)EnumList.ITEM_INFO.CALL_BULLPEN:
                case (int)EnumList.ITEM_INFO.CALL_BULLPEN_2:
                case (int)EnumList.ITEM_INFO.CALL_BULLPEN_H1:               //하프사이즈 투구 체력 100% 회복(선발투수 제외)
                case (int)EnumList.ITEM_INFO.CALL_BULLPEN_H2:               //하프사이즈 투구 체력 50% 회복(선발투수 제외)
                // 일반타격(전체 타자들 배팅능력치 +10, +20 3회 연장 : 다음 공격 끝날 때 까지 유지됩니다.)
                case (int)EnumList.ITEM_INFO.INCREASE_BAT_POWER:
                case (int)EnumList.ITEM_INFO.INCREASE_BAT_POWER_2:

                // 일반도루 전체 타자들 배팅능력치 +10, +20 3회 추가 연장 (특정 타자 타석이 아닌, 다음 공격 끝날 때 가지 유지 됩니다.)
                case (int)EnumList.ITEM_INFO.INCREASE_BASERUN_POWER:
                case (int)EnumList.ITEM_INFO.INCREASE_BASERUN_POWER_2:

                // 밸런스 전체 타자들 배팅능력치 +10, +20 3회 추가 연장 (특정 타자 타석이 아닌, 다음 공격 끝날 때 가지 유지 됩니다.)
                case (int)EnumList.ITEM_INFO.INCREASE_BALANCE_POWER:
                case (int)EnumList.ITEM_INFO.INCREASE_BALANCE_POWER_2:

                // 컨택 100% 타석 투수 컨트롤 +15
                case (int)EnumList.ITEM_INFO.INCREASE_CONTROL_POWER:                
                case (int)EnumList.ITEM_INFO.INCREASE_STEAL_POIUNT:                 //훔치기 포인트 상승(연장전일 경우 다음 공격팀 발생)
                case (int)EnumList.ITEM_INFO.CONCENTRATION_SPIRIT:                  //집중력상승(경기 다시 나갈 시 Bts 1 증가)
                case (int)EnumList.ITEM_INFO.KOSHIAN_PANEL_POINT_2:                 //코시안 패널 상승(연장전일 경우 다음 공격 팀 발생)(인덱스 26번과 교체)
                // 타자 1명 체력 100 회복 HP 감소지우기 (청룡기(교체카드))
                case (int)EnumList.ITEM_INFO.RECOVERY_BATTER_HP_1:
                case (int)EnumList.ITEM_INFO.RECOVERY_BATTER_HP_2:
                case (int)EnumList.ITEM_INFO.RECOVERY_BATTER_HP_3:
                case (int)EnumList.ITEM_INFO.RECOVERY_BATTER_HP_4:
                case (int)EnumList.ITEM_INFO.RECOVERY_BATTER_HP_5:  //신형급속회복제Ⅰ(100)(인덱스 58번 교체)
                case (int)EnumList.ITEM_INFO.RECOVERY_BATTER_HP_H1:
                case (int)EnumList.ITEM_INFO.RECOVERY_BATTER_HP_H2:
                case (int)EnumList.ITEM_INFO.RECOVERY_BATTER_HP_H3:

                case (int)EnumList.ITEM_INFO.RECOVERY_ALL_BATTER_POSITION_1:
                case (int)EnumList.ITEM_INFO.RECOVERY_ALL_BATTER_POSITION_2:
                case (int)EnumList.ITEM_INFO.RECOVERY_ALL_BATTER_POSITION_3:
                case (int)EnumList.ITEM_INFO.RECOVERY_ALL_BATTER_POSITION_4:
                case (int)EnumList.ITEM_INFO.RECOVERY_ALL_BATTER_POSITION_5:
                case (int)EnumList.ITEM_INFO.RECOVERY_ALL_BATTER_POSITION_B1:
                case (int)EnumList.ITEM_INFO.RECOVERY_ALL_BATTER_POSITION_B2:

                case (int)EnumList.ITEM_INFO.BATTER_ORDER_1:
                case (int)EnumList.ITEM_INFO.BATTER_ORDER_2:
                case (int)EnumList.ITEM_INFO.BATTER_ORDER_3:

                case (int)EnumList.ITEM_INFO.ITEM_INFO_66:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_67:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_68:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_69:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_70:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_71:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_72:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_73:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_75:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_76:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_77:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_78:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_79:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_80:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_82:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_83:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_84:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_89:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_90:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_91:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_92:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_93:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_94:

                case (int)EnumList.ITEM_INFO.ITEM_INFO_113:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_114:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_115:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_116:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_117:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_118:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_119:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_120:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_121:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_122:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_123:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_124:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_125:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_126:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_127:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_128:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_129:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_130:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_131:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_132:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_133:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_134:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_135:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_136:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_137:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_138:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_139:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_140:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_141:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_142:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_143:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_144:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_145:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_146:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_147:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_148:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_161:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_164:
				//주력강화1 시리즈(1회성 : 공격중 주력 강화)
				case (int)EnumList.ITEM_INFO.BASERUN_POWER:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_166:
				//주력강화2 시리즈(1회성 : 공격중 주력 강화)
				case (int)EnumList.ITEM_INFO.BASERUN_POWER_2:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_168:

				//무기강화 시리즈(1회성 : 공격중 주력 강화)
				case (int)EnumList.ITEM_INFO.BAT_WEAPON:
                case (int)EnumList.ITEM_INFO.ITEM_INFO_170:
				//무기강화2 시리즈(1회성 : 공격중 주력 강화)
				case (int)EnumList.ITEM_INFO.BAT_WEAPON_2:
				// Every case above stacks onto this single return; C# allows empty case labels to
				// share one body.
				return true;
                default:
                    return false;
            }
            
        }

        // 장비
        public bool DB_Use_EquipItemCheck(int i, bool bHave = true)
        {
            // Same shape as DB_Use_CardItemCheck, for the equipment-type list. With bHave true the
            // item id comes from stUseItem slot i, with false i is the id, and unlisted ids return
            // false.
            int idx = i;
            if (bHave)
            {
                idx = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[i].nIdx;
            }

            switch (idx)
            {                
                // 도루시도시 주력강화 (1회성 : 공격중  주력 강화)
                case (int)EnumList.ITEM_INFO.INCREASE_STEAL_BASERUN_POWER:
                case (int)EnumList.ITEM_INFO.Item_150:
                case (int)EnumList.ITEM_INFO.Item_151:
                case (int)EnumList.ITEM_INFO.Item_152:
                case (int)EnumList.ITEM_INFO.Item_153:

                case (int)EnumList.ITEM_INFO.Item_154:
                case (int)EnumList.ITEM_INFO.Item_155:
                case (int)EnumList.ITEM_INFO.Item_156:
                case (int)EnumList.ITEM_INFO.Item_157:
                case (int)EnumList.ITEM_INFO.Item_158:
                case (int)EnumList.ITEM_INFO.Item_159:
                case (int)EnumList.ITEM_INFO.Item_160:
                case (int)EnumList.ITEM_INFO.Item_162:
                case (int)EnumList.ITEM_INFO.Item_163:

                case (int)EnumList.ITEM_INFO.BAT_WEAPON_POWER_1:
                case (int)EnumList.ITEM_INFO.BAT_WEAPON_UP_1:
                case (int)EnumList.ITEM_INFO.BAT_WEAPON_UP_2:
                case (int)EnumList.ITEM_INFO.BAT_WEAPON_UP_3:
                case (int)EnumList.ITEM_INFO.BAT_WEAPON_UP_4:

                case (int)EnumList.ITEM_INFO.BAT_WEAPON_UP_5:
                case (int)EnumList.ITEM_INFO.BAT_WEAPON_UP_6:
                case (int)EnumList.ITEM_INFO.BAT_WEAPON_UP_7:
                case (int)EnumList.ITEM_INFO.BAT_WEAPON_UP_8:
                case (int)EnumList.ITEM_INFO.BAT_WEAPON_UP_9:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Deep-copies src by writing it through BinaryFormatter and reading it back, so the result
        /// shares no references with src. Every type in the object graph must be marked
        /// [Serializable], or Serialize throws SerializationException. The cast throws
        /// InvalidCastException when T does not match src's actual type.
        /// </summary>
        public static T CopyData<T>(System.Object src)
        {
            MemoryStream memStream = new MemoryStream();
            IFormatter bf = new BinaryFormatter();
            bf.Serialize(memStream, src); //Serialize Source object
            // Rewinds the stream so Deserialize starts at the first byte Serialize wrote.
            memStream.Seek(0, SeekOrigin.Begin); //Reset stream
            return (T)bf.Deserialize(memStream);
        }

        /// <summary>
        /// Finds a descendant by exact GameObject name. GetComponentsInChildren&lt;Transform&gt;()
        /// without includeInactive skips inactive objects and includes _Obj itself, so _Obj can
        /// match its own name. The first match in hierarchy order wins, and null means there is no
        /// active match.
        /// </summary>
        public GameObject GetChiledObject(string _strName, GameObject _Obj)
        {
            Transform[] ChiledTransform = _Obj.GetComponentsInChildren<Transform>();
            foreach (var Obj in ChiledTransform)
            {
                if (Obj.name == _strName)
                {
                    return Obj.gameObject;
                }
            }
            return null;
        }

        /// <summary>
        /// Maps a card grade to its label color, given as 0–255 channel values over 255. Grades 5,
        /// 6 and unlisted values stay white. For example, grade 11 gives (1.0, 0.753, 0).
        /// </summary>
        public UnityEngine.Color GetCardColor(int cardGrade)
        {
            UnityEngine.Color grade_color = UnityEngine.Color.white;
            switch (cardGrade)
            {
                case 2:
                    grade_color = new Color(238f / 255f, 86f / 255f, 0f / 255f);
                    break;
                case 3:
                    grade_color = new Color(234f / 255f, 47f / 255f, 80f / 255f);
                    break;
                case 4:
                    grade_color = new Color(255f / 255f, 102f / 255f, 255f / 255f);
                    break;
                case 5:
                    break;
                case 6:
                    break;
                case 11:
                    grade_color = new Color(255f / 255f, 192f / 255f, 0f / 255f);
                    break;
                case 12:
                    grade_color = new Color(0f / 255f, 255f / 255f, 255f / 255f);
                    break;
                default:
                    break;
            }

            return grade_color;
        }

        public string GetCardColorString(int cardGrade)
        {
            // Runs the same grade color through NGUIText.EncodeColor so it can go inside NGUI
            // color tags; grades without a color give the encoding of white.
            string grade_color = NGUIText.EncodeColor(GetCardColor(cardGrade));
            return grade_color;
        }

        public String GetPositionString(int index)
        {
            // Direct array index: a value outside EnumList.POSITION_STRING.str throws.
            return EnumList.POSITION_STRING.str[index];
        }
        public String GetHandString(int index)
        {
            return BpTextResourceManager.GetInstance().GetStringIndexWithKey("POSITION_RIGHT_BATTER", index);
        }

        /// <summary>
        /// Turns an out count into innings pitched, three outs to an inning. For example, 9 gives
        /// '3', 7 gives '2 1/3' and 8 gives '2 2/3'; 0 or any negative count gives '0'.
        /// </summary>
        public String InningString(int outcnt)
        {
            if (outcnt <= 0)
            {
                return "0";
            }

            if (outcnt % 3 == 0)
            {
                // Starting from string.Empty makes the expression a string concatenation, so
                // outcnt / 3 is turned into text rather than added as a number.
                return string.Empty + outcnt / 3;
            }
            return string.Empty + outcnt / 3 + " " + outcnt % 3 + "/3";
        }

        // 소팅
        public static void Sort_Data(ref float[] data, ref int[] dataidx, int cnt, bool bupdown)
        {
            // Sorts indices, not values: data is copied to a scratch array and left unchanged, and
            // dataidx ends up holding original positions in sorted order. bupdown true sorts
            // largest first. The exchange sort compares each position with every later one, taking
            // O(cnt^2) steps, and is not stable. For example, data {3, 1, 2} gives dataidx {0, 2,
            // 1} descending and {1, 2, 0} ascending. dataidx needs at least cnt slots.
            int i, j;
            float temp;
            int tempidx;
            float[] tempData = new float[500];
            // The scratch buffer holds 500 values, so a larger count returns at once and leaves
            // dataidx untouched.
            if (500 < cnt)
                return;

            for (i = 0; i < cnt; i++)
            {
                dataidx[i] = i;
                tempData[i] = data[i];
            }

            for (i = 0; i < cnt; i++)
            {
                for (j = i + 1; j < cnt; j++)
                {
                    if (bupdown)
                    {
                        if (tempData[i] < tempData[j])
                        {
                            temp = tempData[i];
                            tempidx = dataidx[i];
                            tempData[i] = tempData[j];
                            dataidx[i] = dataidx[j];
                            tempData[j] = temp;
                            dataidx[j] = tempidx;
                        }
                    }
                    else
                    {
                        if (tempData[i] > tempData[j])
                        {
                            temp = tempData[i];
                            tempidx = dataidx[i];
                            tempData[i] = tempData[j];
                            dataidx[i] = dataidx[j];
                            tempData[j] = temp;
                            dataidx[j] = tempidx;
                        }
                    }
                }
            }
        }

        #region 각도

        /// <summary>
        /// Gives a heading on the ground plane: y is dropped, and z plays the part of the second
        /// axis.
        /// </summary>
        public float GetAngle(Vector3 pos1, Vector3 pos2)
        {
            float dx = pos2.x - pos1.x;
            float dy = pos2.z - pos1.z;

            return (GetAngle(dx, dy));
        }

        /// <summary>
        /// Atan2 takes dx first, so the angle is measured from +z toward +x. 0 points along +z, 90
        /// along +x and -90 along -x, and the range is -180 to 180 degrees. The constant is pi to
        /// float precision.
        /// </summary>
        private float GetAngle(float dx, float dy)
        {
            float Angle = Mathf.Atan2(dx, dy);
            float Angle2 = (Angle * 180.0f / 3.1415927f);

            return (Angle2);
        }

        /// <summary>
        /// Splits 0–360 degrees into eight 45-degree sectors centred on multiples of 45 and returns
        /// the arrow number for each: 90 gives 6, 180 gives 0 and 270 gives 2. Everything else
        /// returns 4: 337.5 to 360, 0 to 22.5, and every negative angle, such as those GetAngle
        /// returns. Such angles must be shifted into 0–360 first to land in their own sector.
        /// </summary>
        public int Get_AngleArrow(float angle)
        {
            if (angle > 22.5f && angle <= 67.5f)
            {
                return 5;
            }
            else if (angle > 67.5f && angle <= 112.5f)
            {
                return 6;
            }
            else if (angle > 112.5f && angle <= 157.5f)
            {
                return 7;
            }
            else if (angle > 157.5f && angle <= 202.5f)
            {
                return 0;
            }
            else if (angle > 202.5f && angle <= 247.5f)
            {
                return 1;
            }
            else if (angle > 247.5f && angle <= 292.5f)
            {
                return 2;
            }
            else if (angle > 292.5f && angle <= 337.5f)
            {
                return 3;
            }
            // 337.5f < x < 22.5f
            return 4;
        }

        /// <summary>
        /// Horizontal distance that ignores height. For example, (0, 5, 0) and (3, 0, 4) are 5
        /// apart.
        /// </summary>
        public float vDistance(Vector3 pos1, Vector3 pos2)
        {
            return (Mathf.Sqrt(Mathf.Pow((pos1.x - pos2.x), 2) + Mathf.Pow((pos1.z - pos2.z), 2)));
        }
        #endregion

        /// <summary>
        /// The three gameplay scenes load directly, after the indicator is shown and sound is
        /// cleared. Every other scene goes through 'Menu_Loading', and the real target is first
        /// handed to MenuDirector with setstrloadScene. The loading scene is then started with
        /// nothing else naming the target.
        /// </summary>
        public void Next_Scenes(string _scenename)
        {
            if(_scenename == "baseballGame" || _scenename == "Game_CardBattle" || _scenename == "Game_HomerunBattle")
            {
                Indicator.GetInstance().setMainVisible(true);
                Sound_Control.GetInstance().Clear();
                Application.LoadLevel(_scenename);
            }
            else
            {
                Director.MenuDirector.GetInstance().setstrloadScene(_scenename);
                Application.LoadLevel("Menu_Loading");
            }
        }

        public void Next_MenuMain()
        {
            // Stops looping sounds and music before leaving, and resets timeScale to 1 so a paused
            // or slowed game does not carry its time scale into the menu.
            Sound_Control.GetInstance().Stop_Loop();
            Sound_Control.GetInstance().Stop_Music();
            if(Time.timeScale != 1f)
            {
                Time.timeScale = 1f;
            }
            // 'Menu_Main' is not one of the gameplay scenes, so Next_Scenes routes it through the
            // loading scene.
            Utility.GetInstance().Next_Scenes("Menu_Main");

        }

        /// <summary>
        /// Intersects two lines, each given by two integer points, in slope-intercept form. The
        /// slope is m = dy / dx and the intercept b = y0 - x0 * m; then x = (b0 - b1) / (m1 - m0)
        /// and y = b0 + m0 * x. For example, (0,0)-(2,2) and (0,4)-(4,0) give m0 = 1, b0 = 0, m1 =
        /// -1 and b1 = 4, which meet at (2, 2). All arithmetic is int, so a slope truncates toward
        /// zero (1/2 becomes 0). A vertical line, or two equal truncated slopes, divides by zero
        /// and throws.
        /// </summary>
        public static void lineIntersect(int p0_x0, int p0_y0, int p0_x1, int p0_y1,
        int p1_x0, int p1_y0, int p1_x1, int p1_y1, ref int outX, ref int outY)
        {
            outX = ((p0_y0 - p0_x0 * (p0_y1 - p0_y0) / (p0_x1 - p0_x0) - (p1_y0 - p1_x0 * (p1_y1 - p1_y0) / (p1_x1 - p1_x0))) / ((p0_y1 - p0_y0) / (p0_x1 - p0_x0) * -1 - (p1_y1 - p1_y0) / (p1_x1 - p1_x0) * -1));
            outY = (p0_y0 - p0_x0 * (p0_y1 - p0_y0) / (p0_x1 - p0_x0) + (p0_y1 - p0_y0) * outX / (p0_x1 - p0_x0));
        }

        /// <summary>
        /// Strict inside test for the rectangle with corner (x_2, y_2) and size dx by dy; a point
        /// on an edge counts as outside. For example, corner (10, 10) with size 20 by 20 accepts
        /// (15, 29) but rejects (10, 15) and (30, 15).
        /// </summary>
        public static bool Intersect(float x_1, float y_1, float x_2, float y_2, float dx, float dy)
        {
            // x_1,y_1 - 마우스 좌표 / x_2, y_2 - 기준점 / dx, dy - 기준 사이즈
            if (x_1 > x_2 && y_1 > y_2 && x_1 < x_2 + dx && y_1 < y_2 + dy)
                return true;
            return false;
        }

        #region 카카오 API

        /// <summary>
        /// Popup callback that ignores its argument and asks the SDK to initialize again. The
        /// result comes back through Initialize_Success or Initialize_Fail, so a failing initialize
        /// keeps offering this retry.
        /// </summary>
        private void ReInitialize(int _value)
        {
            SeldeTraAccount.SeldeTraAccountManager.GetInstance().Request_Initialize();
            
        }

        /// <summary>
        /// Only a granted coupon reward acts: it sets m_bCoupon and sends RAVEN_VERIFYRM. Open,
        /// close and fail events change nothing.
        /// </summary>
        public void CouponCallbackDelegate(SeldeTraCoupon.SeldeTraCouponEventType callbackType)
        {
            switch (callbackType)
            {
                case SeldeTraCoupon.SeldeTraCouponEventType.CouponViewOpen:
                    break;

                case SeldeTraCoupon.SeldeTraCouponEventType.CouponViewClose:
                    break;

                case SeldeTraCoupon.SeldeTraCouponEventType.CouponViewFail:
                    break;

                case SeldeTraCoupon.SeldeTraCouponEventType.CouponViewReward:
                    Director.MenuDirector.GetInstance().m_bCoupon = true;
                    Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.RAVEN_VERIFYRM);
                    break;
            }
        }

        /// <summary>
        /// Opening the marble-pop popup or notice view blocks PvP invites under the MARBLEPOP
        /// reason. Only a close or fail event for that view lifts the block and clears
        /// m_QuickMenubNotice, so every open is paired with one of those.
        /// </summary>
        public void MarblepopCallbackDelegate(SeldeTraMarblePop.SeldeTraMarblePopEventType callbackType)
        {
            switch (callbackType)
            {
                case SeldeTraMarblePop.SeldeTraMarblePopEventType.PopupViewOpen:
                    Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_Start(PVPINVITE_IMPOSSABLE.MARBLEPOP);
                    break;

                case SeldeTraMarblePop.SeldeTraMarblePopEventType.PopupViewClose:
                case SeldeTraMarblePop.SeldeTraMarblePopEventType.PopupViewFail:
                    Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_End(PVPINVITE_IMPOSSABLE.MARBLEPOP);
                    Net_Data.GetInstance().m_QuickMenubNotice = false;
                    break;

                case SeldeTraMarblePop.SeldeTraMarblePopEventType.NoticeViewOpen:
                    Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_Start(PVPINVITE_IMPOSSABLE.MARBLEPOP);
                    break;

                case SeldeTraMarblePop.SeldeTraMarblePopEventType.NoticeViewClose:
                case SeldeTraMarblePop.SeldeTraMarblePopEventType.NoticeViewFail:
                    Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_End(PVPINVITE_IMPOSSABLE.MARBLEPOP);
                    Net_Data.GetInstance().m_QuickMenubNotice = false;
                    break;
            }
        }
        

        /// <summary>
        /// Clears m_bCash_Btn_Flag on every callback, whatever the result. On success the SDK's
        /// GameJsonData goes to Web_Parsing_RAVEN_VERIFY. Fail and cancel show a message and hide
        /// the indicator: the free-form popup when UpGradeEffectPopup or GradeUpRetryPopup is open,
        /// the standard popup otherwise.
        /// </summary>
        public void InAppCallbackDelegate(SeldeTraInApp.SeldeTraInAppCallbackType callbackType, int nError, string sProductID)
        {
            Net_Data.GetInstance().m_bCash_Btn_Flag = false;
            switch (callbackType)
            {
                case SeldeTraInApp.SeldeTraInAppCallbackType.None:
                    Indicator.GetInstance().setMainVisible(false);
                    break;

                case SeldeTraInApp.SeldeTraInAppCallbackType.Purchase_Success:
                    // The purchase result arrives as JSON held by the in-app manager and is parsed
                    // by the same routine as the web verify reply.
                    JSonUnity jsSync = new JSonUnity(SeldeTraInApp.SeldeTraInAppManager.GetInstance().GameJsonData);
                    Net_Recv.GetInstance().Web_Parsing_RAVEN_VERIFY(jsSync);
                    break;

                case SeldeTraInApp.SeldeTraInAppCallbackType.Purchase_Fail:
                    // While an upgrade popup is open, the message uses the free-form popup with
                    // its extra numeric arguments; both upgrade branches show identical content.
                    if (UpGradeEffectPopup.pInstance != null)
                    {
                        string text_0 = BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text14");
                        PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, text_0, PopupCtrl.GetInstance().SetButtonRelease, -1, 3330, -720);
                        Indicator.GetInstance().setMainVisible(false);
                    }
                    else if (GradeUpRetryPopup.pInstance != null)
                    {
                        string text_0 = BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text14");
                        PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, text_0, PopupCtrl.GetInstance().SetButtonRelease, -1, 3330, -720);
                        Indicator.GetInstance().setMainVisible(false);
                    }
                    else
                    {
                        PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text14"), "common2_icon_nono", string.Empty, PopupCtrl.GetInstance().SetButtonRelease);
                        Indicator.GetInstance().setMainVisible(false);
                    }
                    break;

                case SeldeTraInApp.SeldeTraInAppCallbackType.Purchase_Cancel:
                    if (UpGradeEffectPopup.pInstance != null)
                    {
                        string text_0 = BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text15");
                        PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.OK, string.Empty, text_0, PopupCtrl.GetInstance().SetButtonRelease, -1, 3330, -720);
                        Indicator.GetInstance().setMainVisible(false);
                    }
                    else if (GradeUpRetryPopup.pInstance != null)
                    {
                        string text_0 = BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text15");
                        PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.OK, string.Empty, text_0, PopupCtrl.GetInstance().SetButtonRelease, -1, 3330, -720);
                        Indicator.GetInstance().setMainVisible(false);
                    }
                    else
                    {
                        PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text15"), "common2_ok_icon", string.Empty, PopupCtrl.GetInstance().SetButtonRelease);
                        Indicator.GetInstance().setMainVisible(false);
                    }
                    break;

                default:
                    Indicator.GetInstance().setMainVisible(false);
                    break;
            }
        }


        /// <summary>
        /// Only CustomerSupportReviewSuccess acts: it sets m_bCoupon, sends RAVEN_VERIFYRM and sets
        /// m_nTutorialReward to -1. The other event types change nothing.
        /// </summary>
        public void CustomerSupportCallbackDelegate(SeldeTraCustomerSupport.SeldeTraCustomerSupportEventType callbackType, int nError, string sErrorMessage)
        {
            switch (callbackType)
            {
                case SeldeTraCustomerSupport.SeldeTraCustomerSupportEventType.CustomerSupportConsultSuccess:
                    break;

                case SeldeTraCustomerSupport.SeldeTraCustomerSupportEventType.CustomerSupportConsultFailed:
                    break;

                case SeldeTraCustomerSupport.SeldeTraCustomerSupportEventType.CustomerSupportReviewSuccess:
                    Director.MenuDirector.GetInstance().m_bCoupon = true;
                    Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.RAVEN_VERIFYRM);
                    Director.MenuDirector.GetInstance().m_nTutorialReward = -1;
                    break;

                case SeldeTraCustomerSupport.SeldeTraCustomerSupportEventType.CustomerSupportReviewFailed:
                    break;
            }
        }

        // 리프레쉬 ui
        private void refreshGoogleIcons()
        {
            // Refreshes the Google Plus icon only while 'Menu_Main' is the loaded scene and
            // Frame_Top exists; anywhere else the call does nothing.
            if (Application.loadedLevelName.Equals("Menu_Main"))
            {
                Frame_Top top = Frame_Top.GetInstance();
                if (top != null)
                {
                    top.refreshGooglePlusIcon();
                }
            }

        }

        public void GoogleCallBackDelegate(BpGooglePlayService.BpGooglePlayServiceEventType callbackType, string sMessage)
        {
            switch (callbackType)
            {
                // This case has no body, so it falls through and shares the failure code. Both
                // results store the event as m_eGoogleLoginState and sMessage as m_sGoogleID, so
                // after a failure m_sGoogleID holds whatever message the SDK sent.
                case BpGooglePlayService.BpGooglePlayServiceEventType.BpGooglePlayService_Login_Success:
                    //구글 플러스를 로그인 했을 경우 네이티브 -> 로그인 완료  콜백 or 아이디 가져오기만 완료했을 때               
                case BpGooglePlayService.BpGooglePlayServiceEventType.BpGooglePlayService_Login_Fail:
                    //각 플랫폼별로 구분했을 경우 실패 코드(ANDROID_GOOGLE)          
                    Director.MenuDirector.GetInstance().m_eGoogleLoginState = callbackType;
                    Director.MenuDirector.GetInstance().m_sGoogleID = sMessage;
                    refreshGoogleIcons();
                    break;
                case BpGooglePlayService.BpGooglePlayServiceEventType.BpGooglePlayService_Get_AchievementsInfo:
                    break;
                case BpGooglePlayService.BpGooglePlayServiceEventType.BpGooglePlayService_Get_LeaderboardInfo:
                    break;

                //구글 로그아웃 성공했을 경우
                case BpGooglePlayService.BpGooglePlayServiceEventType.BpGooglePlayService_Logout_Success:
                    // Logout empties the ID and records Login_Fail as the state, so the icons
                    // refreshed next show the signed-out look. The option page's logout button is
                    // reset if that page exists.
                    Director.MenuDirector.GetInstance().m_sGoogleID = String.Empty;
                    Director.MenuDirector.GetInstance().m_eGoogleLoginState = BpGooglePlayService.BpGooglePlayServiceEventType.BpGooglePlayService_Login_Fail;
                    refreshGoogleIcons();

                    OptionPage_New OptionPage = OptionPage_New.GetInstance();
                    if (OptionPage != null)
                    {
                        OptionPage.LogoutBottonInit();
                    }
                    break;
            }
        }

        /// <summary>
        /// Drives the account flow by callbackType. Login runs as a chain: Initialize_Success
        /// requests auto sign-in, and a successful sign-in requests the user's own info. That
        /// success requests the friend list, whose result finishes login. The later regions handle
        /// message, disconnect and invite results.
        /// </summary>
        public void FaceBookCallbackDelegate(SeldeTraAccount.SeldeTraAccountEventType callbackType, int nError, string sErrorMessage)
        {
            switch (callbackType)
            {
                #region 초기화
                case SeldeTraAccount.SeldeTraAccountEventType.Initialize_Success:
                    {
                        // Starts the chain; every later login step is triggered from a callback
                        // case below.
                        SeldeTraAccount.SeldeTraAccountManager.GetInstance().Request_AutoSignIn();
                    }
                    break;
                case SeldeTraAccount.SeldeTraAccountEventType.Initialize_Fail:
                    {
                        // The popup's button runs ReInitialize, which requests initialization
                        // again.
                        PopupBox.GetInstance().SetPopupBox_Error(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text16"), ReInitialize);
                    }
                    break;
                #endregion

                #region 자동로그인
                case SeldeTraAccount.SeldeTraAccountEventType.AutoSignIn_Success:
                    {
                        // While m_bAutoLogin is set, the AccountSignIn cases below leave the
                        // sign-in button alone.
                        Director.MenuDirector.GetInstance().m_bAutoLogin = true;
                        SeldeTraAccount.SeldeTraAccountManager.GetInstance().Request_GetMyUserInfo();
                    }
                    break;
                case SeldeTraAccount.SeldeTraAccountEventType.AutoSignIn_Fail:
                    {
                    }
                    break;
                // Sign-in failures that need the user to act clear m_bAutoLogin and show the login
                // title screen; a plain AutoSignIn_Fail does nothing.
                case SeldeTraAccount.SeldeTraAccountEventType.AutoSignIn_Fail_NoAccount:
                case SeldeTraAccount.SeldeTraAccountEventType.AutoSignIn_Fail_NeedDeviceSignIn:
                case SeldeTraAccount.SeldeTraAccountEventType.AutoSignIn_Fail_NeedAccountSignIn:
                    {
                        Director.MenuDirector.GetInstance().m_bAutoLogin = false;
                        Login_Title.GetInstance().SetLoginTitle();
                    }
                    break;
                #endregion

                #region 게스트 로그인
                // GuestLogin_Success has no body and falls through, so in this handler a failed
                // guest login still logs in as a guest.
                case SeldeTraAccount.SeldeTraAccountEventType.GuestLogin_Success:
                case SeldeTraAccount.SeldeTraAccountEventType.GuestLogin_Fail:
                    {
                        // m_nLoginData is cleared first, so no field left from an earlier login
                        // goes out with the guest check.
                        Net_Data.GetInstance().m_nLoginData.Clear();
                        Director.MenuDirector.GetInstance().m_bGuest = true;
                        Net_Data.GetInstance().m_nLoginData.sns_id = 1;
                        // The guest id is the first 17 characters of the device identifier;
                        // Substring throws if the identifier is shorter than that.
                        string TempKey = SystemInfo.deviceUniqueIdentifier.Substring(0, 17);
                        // An id already stored under 'Guest_Login' always wins, so the same id is
                        // sent on every guest login until PlayerPrefs is cleared. Logout_Success
                        // below deletes every key.
                        if (PlayerPrefs.HasKey("Guest_Login"))
                        {
                            Net_Data.GetInstance().m_nLoginData.sns_idx = PlayerPrefs.GetString("Guest_Login");
                        }
                        else
                        {
                            PlayerPrefs.SetString("Guest_Login", TempKey);
                            Net_Data.GetInstance().m_nLoginData.sns_idx = TempKey;
                            PlayerPrefs.Save();
                        }
                        Login_Title.GetInstance().SetKakaoBtnVisible(false);
                        // The web key is set before LOGIN_CHECKID is sent, so m_strEncrytionKey is
                        // already in place for that request.
                        WWWNetworkManager.SetKey(Net_Data.GetInstance().m_strEncrytionKey);
                        Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.LOGIN_CHECKID);
                    }
                    break;
                #endregion

                #region 계정 로그인
                case SeldeTraAccount.SeldeTraAccountEventType.AccountSignIn_Success:
                    {
                        // The sign-in button is hidden only for a manual sign-in made outside the
                        // title view; auto sign-in leaves the UI alone.
                        if (UIManager.ViewManager.GetInstance().m_eViewMode != UIManager.eMANU.TITLE && !Director.MenuDirector.GetInstance().m_bAutoLogin)
                        {
                                Login_Title.GetInstance().SetKakaoBtnVisible(false);
                        }
                        SeldeTraAccount.SeldeTraAccountManager.GetInstance().Request_GetMyUserInfo();
                    }
                    break;
                case SeldeTraAccount.SeldeTraAccountEventType.AccountSignIn_Fail:
                    {
                        // A failed manual sign-in shows the button again and sets the login flag
                        // so the user can retry; a failed auto sign-in changes nothing.
                        if (!Director.MenuDirector.GetInstance().m_bAutoLogin)
                        {
                            Login_Title.GetInstance().SetKakaoBtnVisible(true);
                            Login_Title.GetInstance().SetLoginFlag();
                        }
                    }
                    break;
                #endregion

                #region 로그아웃
                case SeldeTraAccount.SeldeTraAccountEventType.Logout_Success:
                    // 로그아웃 성공
                    {
                        // Clears team league data and every PlayerPrefs key, including
                        // 'Guest_Login' and the 'EventPopup_Buy_' flags. Then it sends the log
                        // call and shows the popup whose button runs CallBackKakaoLogout.
                        Data_Base.TeamLeagueData.GetInstance().m_stTeamLeagueData.Clear();
                        PlayerPrefs.DeleteAll();
                        Network_Web.FenreToLogo.GetInstance().SendLogData_0001_0003();

                        //Scene 초기화
                        string strText = BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text17");
                        PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.OK, string.Empty, strText, PopupCtrl.GetInstance().CallBackKakaoLogout);
                    }
                    break;
                case SeldeTraAccount.SeldeTraAccountEventType.Logout_Fail:
                    // 로그아웃 실패
                    {
                        string strText = BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text26");
                        PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strText);
                    }
                    break;
                #endregion

                #region 유저정보 가져오기
                case SeldeTraAccount.SeldeTraAccountEventType.GetMyUserInfo_Success:
                    {
                        // Next link in the chain: the user's own info arrived, so the friend list
                        // is requested.
                        SeldeTraAccount.SeldeTraAccountManager.GetInstance().Request_GetFriendsInfo();
                    }
                    break;
                case SeldeTraAccount.SeldeTraAccountEventType.GetMyUserInfo_Fail:
                    {
                        Login_Title.GetInstance().SetKakaoBtnVisible(true);
                        Login_Title.GetInstance().SetLoginFlag();
                    }
                    break;
                #endregion

                #region 친구목록 가져오기
                case SeldeTraAccount.SeldeTraAccountEventType.GetFriendsInfo_Success:
                    {
                        // On the title view, a friend list success requests
                        // FACEBOOK_ACCOUNT_CHANGE instead of finishing login.
                        if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.TITLE)
                        {
                            Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.FACEBOOK_ACCOUNT_CHANGE);
                        }
                        else
                        {
                            Login_Title.GetInstance().FinishKakaoLogin();
                        }
                        // Set after either branch, so later sign-in callbacks leave the login
                        // buttons alone.
                        Director.MenuDirector.GetInstance().m_bAutoLogin = true;
                    }
                    break;
                case SeldeTraAccount.SeldeTraAccountEventType.GetFriendsInfo_Fail:
                    {
                        Login_Title.GetInstance().FinishKakaoLogin();
                    }
                    break;
                #endregion

                #region 메세지 보내기
                case SeldeTraAccount.SeldeTraAccountEventType.SendMessage_Success:
                    {
                        // m_nHelpAndBoastSend tells which send this result belongs to. 0 and 1 are
                        // one-off messages: they show a popup, reset the field to -1 and count one
                        // more in m_nKakaoBoastHelp. 2 is a social-point send; it goes on to
                        // FRIEND_BUDDYSOCIALPOINTSEND and keeps the field at 2. 4 is a single
                        // invite, and any other value takes the invite-reward path in the final
                        // else.
                        if (Net_Data.GetInstance().m_nHelpAndBoastSend == 0)
                        {
                            Net_Data.GetInstance().m_nHelpAndBoastSend = -1;
                            PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), "자랑하기 메시지를 전달하였습니다.", "common2_ok_icon");
                            Net_Data.GetInstance().m_nKakaoBoastHelp += 1;
                        }
                        else if (Net_Data.GetInstance().m_nHelpAndBoastSend == 1)
                        {
                            Net_Data.GetInstance().m_nHelpAndBoastSend = -1;
                            PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), "감사 메시지를 전달하였습니다.", "common2_ok_icon");
                            Net_Data.GetInstance().m_nKakaoBoastHelp += 1;
                        }
                        else if (Net_Data.GetInstance().m_nHelpAndBoastSend == 2)
                        {
                            Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.FRIEND_BUDDYSOCIALPOINTSEND);
                        }
                        else if (Net_Data.GetInstance().m_nHelpAndBoastSend == 4)          //카카오 초대 추가
                        {
                            Net_Data.GetInstance().m_nHelpAndBoastSend = -1;
                            PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), "초대 메시지를 전달하였습니다.", "common2_ok_icon");
                        }
                        else
                        {
                            // Invite path: requests the invite reward, counts the send in
                            // m_nInvitationCheck, and uses m_bInvitationRewardBox to open the
                            // reward box the first time and refresh it after that.
                            Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_FRIENDINVITEREWARD2);
                            Net_Data.GetInstance().m_nInvitationCheck++;
                            if (Net_Data.GetInstance().m_bInvitationRewardBox == false)
                            {
                                Net_Data.GetInstance().m_bInvitationRewardBox = true;
                                PopupBox.GetInstance().SetInvitationRewardBox((int)EnumList.INVITATION_REWARD.SEND);
                            }
                            else
                            {
                                InvitationRewadPopup.GetInstance().InitInvitation();
                            }
                        }
                    }
                    break;
                case SeldeTraAccount.SeldeTraAccountEventType.SendMessage_Fail:
                    {
                        // The failure branches mirror the success ones. For 0, 1 and 4, the error
                        // code picks one of several fixed popups, and the listed group of codes
                        // shows SetPopupBox_TypeC. Any other code shows an error whose button runs
                        // CallBackKakaoLogout.
                        if (Net_Data.GetInstance().m_nHelpAndBoastSend == 0)
                        {
                            Net_Data.GetInstance().m_nHelpAndBoastSend = -1;
                            if (nError == -17)
                                PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), "카카오톡 메시지 수신을 차단한 유저입니다.", "common2_icon_nono");
                            else if (nError == -31 || nError == -32)
                                PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), "카카오톡 메시지는\n1분 후 다시 보낼 수 있습니다.", "common2_icon_nono");
                            else if (nError == -11)
                                PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), "카카오톡을 탈퇴한 친구입니다.", "common2_icon_nono");
                            else if (nError == -14 || nError == -16)
                                PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), "메시지 수신을 차단한 유저입니다.", "common2_icon_nono");
                            else if (nError == 8 || nError == 10 || nError == -10 || nError == -12 || nError == -13 || nError == -100 || nError == -400 || nError == -451)
                                PopupBox.GetInstance().SetPopupBox_TypeC(null);	// 스마트폰이 변경될 경우 메일을 연동할 수 없습니다. 게임 종료 버튼만 생김
                            else
                                PopupBox.GetInstance().SetPopupBox_Error(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text1"), PopupCtrl.GetInstance().CallBackKakaoLogout);
                        }
                        else if (Net_Data.GetInstance().m_nHelpAndBoastSend == 1)
                        {
                            Net_Data.GetInstance().m_nHelpAndBoastSend = -1;
                            if (nError == -17)
                                PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), "카카오톡 메시지 수신을 차단한 유저입니다.", "common2_icon_nono");
                            else if (nError == -31 || nError == -32)
                                PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), "카카오톡 메시지는\n1분 후 다시 보낼 수 있습니다.", "common2_icon_nono");
                            else if (nError == -11)
                                PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), "카카오톡을 탈퇴한 친구입니다.", "common2_icon_nono");
                            else if (nError == -14 || nError == -16)
                                PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), "메시지 수신을 차단한 유저입니다.", "common2_icon_nono");
                            else if (nError == 8 || nError == 10 || nError == -10 || nError == -12 || nError == -13 || nError == -100 || nError == -400 || nError == -451)
                                PopupBox.GetInstance().SetPopupBox_TypeC(null);
                            else
                                PopupBox.GetInstance().SetPopupBox_Error(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text1"), PopupCtrl.GetInstance().CallBackKakaoLogout);
                        }
                        else if (Net_Data.GetInstance().m_nHelpAndBoastSend == 2)
                        {
                            // Social send failure: m_nSocialSelect indexes the friend being sent
                            // to, in whichever list the visible tab shows.
                            int nFindIndex = Net_Data.GetInstance().m_nSocialSelect;

                            // If the FRIEND tab's panel is active, the index refers to
                            // m_listGameFriendData; otherwise it refers to m_listKakaoFriendData.
                            // The same user in the other list is found by nUserIndex and cleared
                            // too, so both tabs agree that no point can be sent.
                            if (FriendManagementDriven.GetInstance().m_TabPanel[(int)EnumList.KAKAOMODE.FRIEND].activeSelf == true)
                            {
                                // Each element is read into a local, changed and written back by
                                // index, so the list itself ends up holding the cleared
                                // bSocialPoint.
                                Net_FriendManagement.ST_FRIEND_DATA stTemp1 = Net_FriendManagement.GetInstance().m_listGameFriendData[nFindIndex];
                                stTemp1.bSocialPoint = false;
                                Net_FriendManagement.GetInstance().m_listGameFriendData[nFindIndex] = stTemp1;

                                // FindIndex returns -1 when the user is in only one list, and then
                                // only the first list changes.
                                int nSubFindIndex = Net_FriendManagement.GetInstance().m_listKakaoFriendData.FindIndex(x => x.nUserIndex == stTemp1.nUserIndex);
                                if (nSubFindIndex != -1)
                                {
                                    Net_FriendManagement.ST_FRIEND_DATA stTemp2 = Net_FriendManagement.GetInstance().m_listKakaoFriendData[nSubFindIndex];
                                    stTemp2.bSocialPoint = false;
                                    Net_FriendManagement.GetInstance().m_listKakaoFriendData[nSubFindIndex] = stTemp2;
                                }
                            }
                            else
                            {
                                Net_FriendManagement.ST_FRIEND_DATA stTemp1 = Net_FriendManagement.GetInstance().m_listKakaoFriendData[nFindIndex];
                                stTemp1.bSocialPoint = false;
                                Net_FriendManagement.GetInstance().m_listKakaoFriendData[nFindIndex] = stTemp1;

                                int nSubFindIndex = Net_FriendManagement.GetInstance().m_listGameFriendData.FindIndex(x => x.nUserIndex == stTemp1.nUserIndex);
                                if (nSubFindIndex != -1)
                                {
                                    Net_FriendManagement.ST_FRIEND_DATA stTemp2 = Net_FriendManagement.GetInstance().m_listGameFriendData[nSubFindIndex];
                                    stTemp2.bSocialPoint = false;
                                    Net_FriendManagement.GetInstance().m_listGameFriendData[nSubFindIndex] = stTemp2;
                                }
                            }

                            // A failure ends the whole social loop. Progress is reported with
                            // m_nSocialSendMax, and the loop counters go to 0 and the selection to
                            // INIT_MINUS_1 before the error popup.
                            AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.SOCIAL_SEND_POINT, Net_Data.GetInstance().m_nSocialSendMax);

                            Net_Data.GetInstance().m_nKakaoSendLoop = 0;
                            Net_Data.GetInstance().m_nSocialSendMax = 0;
                            Net_Data.GetInstance().m_nSocialSelect = (int)EnumList.INIT_NUM.INIT_MINUS_1;
                            Net_Data.GetInstance().m_nInvitationFail++;

                            // Each recognised error code raises its own failure counter in
                            // Net_Data and shows its friendSocialSend text. Unrecognised codes
                            // show the error popup that leads to CallBackKakaoLogout.
                            if (nError == -17) // 메세지 수신 차단
                            {
                                Net_Data.GetInstance().m_nKakaoBlockFail++;
                                string strText = BpTextResourceManager.GetInstance().GetStringWithKey("friendSocialSend_text5");
                                PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strText);
                            }
                            else if (nError == -32) // 일일 전송 제한 횟수 초과
                            {
                                Net_Data.GetInstance().m_nKakaoTodayFail++;
                                string strText = BpTextResourceManager.GetInstance().GetStringWithKey("friendSocialSend_text4");
                                PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strText);
                            }
                            else if (nError == -11) // 카카오톡 탈퇴 및 난독
                            {
                                Net_Data.GetInstance().m_nKakaoLeaveFail++;
                                string strText = BpTextResourceManager.GetInstance().GetStringWithKey("friendSocialSend_text3");
                                PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strText);
                            }
                            else if (nError == -16) // 메세지 차단
                            {
                                Net_Data.GetInstance().m_nKakaoBlockFail++;
                                string strText = BpTextResourceManager.GetInstance().GetStringWithKey("friendSocialSend_text2");
                                PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strText);
                            }
                            else if (nError == 8 || nError == 10 || nError == -10 || nError == -12 || nError == -13 || nError == -100 || nError == -400 || nError == -451) // 스마트폰 변경
                            {
                                Net_Data.GetInstance().m_nKakaoDeviceFail++;
                                string strText = BpTextResourceManager.GetInstance().GetStringWithKey("friendSocialSend_text1");
                                PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strText);
                            }
                            else
                            {
                                PopupBox.GetInstance().SetPopupBox_Error(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text1"), PopupCtrl.GetInstance().CallBackKakaoLogout);
                            }
                        }
                        else if (Net_Data.GetInstance().m_nHelpAndBoastSend == 4)     //메세지 초대 차단 추가
                        {
                            Net_Data.GetInstance().m_nHelpAndBoastSend = -1;
                            if (nError == -17) //  메세지 차단
                                PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), "카카오톡 메시지 수신을 차단한 유저입니다.", "common2_icon_nono");
                            else if (nError == -31 || nError == -32) //일일/1분 전송 제한
                                PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), "카카오톡 메시지는\n1분 후 다시 보낼 수 있습니다.", "common2_icon_nono");
                            else if (nError == -11) //카톡 탈퇴
                                PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), "카카오톡을 탈퇴한 친구입니다.", "common2_icon_nono");
                            else if (nError == -14 || nError == -16)
                                PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), "메시지 수신을 차단한 유저입니다.", "common2_icon_nono");
                            else if (nError == 8 || nError == 10 || nError == -10 || nError == -12 || nError == -13 || nError == -100 || nError == -400 || nError == -451)  // 스마트폰 변경
                                PopupBox.GetInstance().SetPopupBox_TypeC(null);
                            else
                                PopupBox.GetInstance().SetPopupBox_Error(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text1"), PopupCtrl.GetInstance().CallBackKakaoLogout);
                        }
                    }
                    break;

                case SeldeTraAccount.SeldeTraAccountEventType.SendMessage_Fail_NotDefinedMessageType:
                    {
                    }
                    break;
                case SeldeTraAccount.SeldeTraAccountEventType.SendMessage_Fail_TimeLimit:
                    {
                    }
                    break;
                #endregion

                #region 페이스북 로그인 연결 끊기
                case SeldeTraAccount.SeldeTraAccountEventType.DisconnectChannel_forFB_Success:
                    {
                        // When m_nGameLoginState is REQ_LEAVE_CANCEL_POPUP, a successful
                        // disconnect offers to cancel the leave through CallBackLeaveCancel.
                        // Otherwise it is the last step before GAME_LEAVE is sent.
                        if (Net_Data.GetInstance().m_nGameLoginState == (int)EnumList.REQUEST_COMMAND.REQ_LEAVE_CANCEL_POPUP)
                        {
                            PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text8"), "common2_ok_icon", string.Empty, CallBackLeaveCancel, -1000);
                        }
                        else
                        {
                            Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_LEAVE);
                        }
                    }
                    break;

                case SeldeTraAccount.SeldeTraAccountEventType.DisconnectChannel_forFB_Fail:
                    {
                        if (Net_Data.GetInstance().m_nGameLoginState == (int)EnumList.REQUEST_COMMAND.REQ_LEAVE_CANCEL_POPUP)
                        {
                            // The popup's button runs LogOutFailEvnet, which repeats the
                            // disconnect request, so this case can repeat until a disconnect
                            // succeeds.
                            PopupBox.GetInstance().SetPopupBox_Error(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text2"), LogOutFailEvnet);
                        }
                        else
                        {
                            string strText = BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text27");
                            PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strText);
                        }
                    }
                    break;
                #endregion

                #region 페이스북 월에 글 남기기
                case SeldeTraAccount.SeldeTraAccountEventType.PostWall_forFB_Success:
                    {
                    }
                    break;

                case SeldeTraAccount.SeldeTraAccountEventType.PostWall_forFB_Fail:
                    {
                    }
                    break;
                #endregion

                #region 페이스북 친구 초대
                case SeldeTraAccount.SeldeTraAccountEventType.InviteFriend_forFB_Success:
                    {
                        // Both invite results make the same call and pass callbackType, which
                        // tells success from failure.
                        Net_FriendManagement.GetInstance().m_stFacebookInfo.SendInvitedFriend(callbackType);
                    }
                    break;

                case SeldeTraAccount.SeldeTraAccountEventType.InviteFriend_forFB_Fail:
                    {
                        Net_FriendManagement.GetInstance().m_stFacebookInfo.SendInvitedFriend(callbackType);
                    }
                    break;
                #endregion
            }
        }
        /// <summary>
        /// Runs the same account chain as FaceBookCallbackDelegate, with these differences: only
        /// NeedAccountSignIn returns to the title screen, and a failed guest login offers a retry
        /// instead of logging in. Logout closes every connection rather than clearing PlayerPrefs,
        /// and Unregister results are handled like disconnects. The friend list result always
        /// finishes login, and a failed invite send can continue the invite loop.
        /// </summary>
        public void KakaoCallbackDelegate(SeldeTraAccount.SeldeTraAccountEventType callbackType, int nError, string sErrorMessage)
        {
            switch (callbackType)
            {
                #region 초기화
                case SeldeTraAccount.SeldeTraAccountEventType.Initialize_Success:
                    {
                        SeldeTraAccount.SeldeTraAccountManager.GetInstance().Request_AutoSignIn();
                    }
                    break;

                case SeldeTraAccount.SeldeTraAccountEventType.Initialize_Fail:
                    {
                        // The popup's button runs ReInitialize, so a failed initialize keeps
                        // offering a retry.
                        PopupBox.GetInstance().SetPopupBox_Error(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text16"), ReInitialize);
                    }
                    break;
                #endregion

                #region 자동 로그인
                //자동 로그인, 신규가입 불가능인 경우
                case SeldeTraAccount.SeldeTraAccountEventType.AutoSignIn_Success:
                    {
                        Director.MenuDirector.GetInstance().m_bAutoLogin = true;
                        SeldeTraAccount.SeldeTraAccountManager.GetInstance().Request_GetMyUserInfo();
                    }
                    break;

                case SeldeTraAccount.SeldeTraAccountEventType.AutoSignIn_Fail:
                    {
                    }
                    break;

                case SeldeTraAccount.SeldeTraAccountEventType.AutoSignIn_Fail_NeedAccountSignIn:
                    {
                        Director.MenuDirector.GetInstance().m_bAutoLogin = false;
                        Login_Title.GetInstance().SetLoginTitle();
                    }
                    break;
                #endregion

                #region 계정로그인
                case SeldeTraAccount.SeldeTraAccountEventType.AccountSignIn_Success:
                    {
                        // Only a manual sign-in hides the sign-in button; an auto sign-in already
                        // moving through the chain leaves the UI alone.
                        if (Director.MenuDirector.GetInstance().m_bAutoLogin == false)
                            Login_Title.GetInstance().SetKakaoBtnVisible(false);
                        SeldeTraAccount.SeldeTraAccountManager.GetInstance().Request_GetMyUserInfo();
                    }
                    break;

                case SeldeTraAccount.SeldeTraAccountEventType.AccountSignIn_Fail:
                    {
                        if (Director.MenuDirector.GetInstance().m_bAutoLogin == false)
                        {
                            Login_Title.GetInstance().SetKakaoBtnVisible(true);
                            Login_Title.GetInstance().SetLoginFlag();
                        }
                    }
                    break;
                #endregion

                #region 게스트 로그인
                case SeldeTraAccount.SeldeTraAccountEventType.GuestLogin_Success:
                    {
                        Net_Data.GetInstance().m_nLoginData.Clear();
                        Director.MenuDirector.GetInstance().m_bGuest = true;
                        Net_Data.GetInstance().m_nLoginData.sns_id = (int)EnumList.SOCIAL_NETWORK_SERVICE_TYPE.GUEST;
                        // Same fixed guest id as the other handler: the first 17 characters of the
                        // device identifier, kept under 'Guest_Login' once stored and reused after
                        // that.
                        string TempKey = SystemInfo.deviceUniqueIdentifier.Substring(0, 17);
                        if (PlayerPrefs.HasKey("Guest_Login"))
                        {
                            Net_Data.GetInstance().m_nLoginData.sns_idx = PlayerPrefs.GetString("Guest_Login");
                        }
                        else
                        {
                            PlayerPrefs.SetString("Guest_Login", TempKey);
                            Net_Data.GetInstance().m_nLoginData.sns_idx = TempKey;
                            PlayerPrefs.Save();
                        }
                        Login_Title.GetInstance().SetKakaoBtnVisible(false);
                        WWWNetworkManager.SetKey(Net_Data.GetInstance().m_strEncrytionKey);
                        Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.LOGIN_CHECKID);
                    }
                    break;

                case SeldeTraAccount.SeldeTraAccountEventType.GuestLogin_Fail:
                    // 게스트 로그인에 실패 하였습니다!
                    {
                        // The popup's button runs GuestLoginEvent, which asks for another guest
                        // login whenever the popup returns a non-zero value.
                        PopupBox.GetInstance().SetPopupBox_Error(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text2"), GuestLoginEvent);
                    }
                    break;
                #endregion

                #region 로그아웃 , 연결끊기
                case SeldeTraAccount.SeldeTraAccountEventType.Logout_Success:
                    // 로그아웃 성공
                    {
                        Data_Base.TeamLeagueData.GetInstance().m_stTeamLeagueData.Clear();
                        // Closes every CNetworkManager connection before showing the popup whose
                        // button runs CallBackKakaoLogout.
                        CNetworkManager.GetInstance().DisconnectAll();

                        //Scene 초기화
                        string strText = BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text17");
                        PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.OK, string.Empty, strText, PopupCtrl.GetInstance().CallBackKakaoLogout);
                    }
                    break;

                case SeldeTraAccount.SeldeTraAccountEventType.Logout_Fail:
                    // 로그아웃 실패
                    {
                        string strText = BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text26");
                        PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strText);
                    }
                    break;

                case SeldeTraAccount.SeldeTraAccountEventType.Unregister_forKakao_Success:
                    {
                        // Unregister success follows the disconnect rule. While the leave-cancel
                        // popup flow is active it offers to cancel through CallBackLeaveCancel;
                        // otherwise it sends GAME_LEAVE.
                        if (Net_Data.GetInstance().m_nGameLoginState == (int)EnumList.REQUEST_COMMAND.REQ_LEAVE_CANCEL_POPUP)
                        {
                            PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text8"), "common2_ok_icon", string.Empty, CallBackLeaveCancel, -1000);
                        }
                        else
                        {
                            Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_LEAVE);
                        }
                    }
                    break;
                case SeldeTraAccount.SeldeTraAccountEventType.Unregister_forKakao_Fail:
                    {
                        if (Net_Data.GetInstance().m_nGameLoginState == (int)EnumList.REQUEST_COMMAND.REQ_LEAVE_CANCEL_POPUP)
                        {
                            // LogOutFailEvnet repeats the unregister, or the FB disconnect for
                            // locale 'tw', so failures here can repeat until one request succeeds.
                            PopupBox.GetInstance().SetPopupBox_Error(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text2"), LogOutFailEvnet);
                        }
                        else
                        {
                            string strText = BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text27");
                            PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strText);
                        }
                    }
                    break;
                //2015년 11월, 카카오방에서 더이상 나가기 API들이 지원되지 않는다고 함 
                //구조 변경하여 연결 끊기 중에서 탈퇴로 변경, 탈퇴 시스템팝업에서 [예] 붙일 시 
                //연결 끊기 팝업이 뜸, 확인모두 연결 끊기
                case SeldeTraAccount.SeldeTraAccountEventType.DisconnectChannel_forFB_Success:
                    {

                        if (Net_Data.GetInstance().m_nGameLoginState == (int)EnumList.REQUEST_COMMAND.REQ_LEAVE_CANCEL_POPUP)
                        {
                            PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text8"), "common2_ok_icon", string.Empty, CallBackLeaveCancel, -1000);
                        }
                        else
                        {
                            Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_LEAVE);
                        }
                    }
                    break;
                case SeldeTraAccount.SeldeTraAccountEventType.DisconnectChannel_forFB_Fail:
                    {
                        if (Net_Data.GetInstance().m_nGameLoginState == (int)EnumList.REQUEST_COMMAND.REQ_LEAVE_CANCEL_POPUP)
                        {
                            PopupBox.GetInstance().SetPopupBox_Error(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text2"), LogOutFailEvnet);
                        }
                        else
                        {
                            string strText = BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text27");
                            PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strText);
                        }
                    }
                    break;
                #endregion

                #region 유저정보 가져오기
                case SeldeTraAccount.SeldeTraAccountEventType.GetMyUserInfo_Success:
                    {
                        SeldeTraAccount.SeldeTraAccountManager.GetInstance().Request_GetFriendsInfo();
                    }
                    break;
                case SeldeTraAccount.SeldeTraAccountEventType.GetMyUserInfo_Fail:
                    {
                        // Only a manual login puts the sign-in button back; a failed auto login
                        // changes nothing here.
                        if (!Director.MenuDirector.GetInstance().m_bAutoLogin)
                        {
                            Login_Title.GetInstance().SetKakaoBtnVisible(true);
                            Login_Title.GetInstance().SetLoginFlag();
                            }
                    }
                    break;
                #endregion

                #region 친구목록 가져오기
                case SeldeTraAccount.SeldeTraAccountEventType.GetFriendsInfo_Success:
                    {
                        // The friend list result ends login on both success and failure. Success
                        // also sets m_bAutoLogin, so later sign-in callbacks leave the login
                        // buttons alone.
                        Login_Title.GetInstance().FinishKakaoLogin();
                        Director.MenuDirector.GetInstance().m_bAutoLogin = true;
                    }
                    break;

                case SeldeTraAccount.SeldeTraAccountEventType.GetFriendsInfo_Fail:
                    {
                        Login_Title.GetInstance().FinishKakaoLogin();
                    }
                    break;
                #endregion

                #region 메시지 보내기
                case SeldeTraAccount.SeldeTraAccountEventType.SendMessage_Success:
                    {
                        // Same dispatch on m_nHelpAndBoastSend as FaceBookCallbackDelegate. 0 and
                        // 1 show a popup and count, 2 continues the social loop through the
                        // server, 4 is a single invite, and anything else takes the invite-reward
                        // path.
                        if (Net_Data.GetInstance().m_nHelpAndBoastSend == 0)
                        {
                            Net_Data.GetInstance().m_nHelpAndBoastSend = -1;
                            PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), "자랑하기 메시지를 전달하였습니다.", "common2_ok_icon");
                            Net_Data.GetInstance().m_nKakaoBoastHelp += 1;
                        }
                        else if (Net_Data.GetInstance().m_nHelpAndBoastSend == 1)
                        {
                            Net_Data.GetInstance().m_nHelpAndBoastSend = -1;
                            PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), "감사 메시지를 전달하였습니다.", "common2_ok_icon");
                            Net_Data.GetInstance().m_nKakaoBoastHelp += 1;
                        }
                        else if (Net_Data.GetInstance().m_nHelpAndBoastSend == 2)
                        {
                            Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.FRIEND_BUDDYSOCIALPOINTSEND);
                        }
                        else if (Net_Data.GetInstance().m_nHelpAndBoastSend == 4)          //카카오 초대 추가
                        {
                            Net_Data.GetInstance().m_nHelpAndBoastSend = -1;
                            PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), "초대 메시지를 전달하였습니다.", "common2_ok_icon");
                        }
                        else
                        {
                            
                            Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_FRIENDINVITEREWARD2);
                            Net_Data.GetInstance().m_nInvitationCheck++;
                            if (Net_Data.GetInstance().m_bInvitationRewardBox == false)
                            {
                                Net_Data.GetInstance().m_bInvitationRewardBox = true;
                                PopupBox.GetInstance().SetInvitationRewardBox((int)EnumList.INVITATION_REWARD.SEND);
                            }
                            else {
                                InvitationRewadPopup.GetInstance().InitInvitation();
                            }
                        }
                    }
                    break;

                case SeldeTraAccount.SeldeTraAccountEventType.SendMessage_Fail:
                    {
                        if (Net_Data.GetInstance().m_nHelpAndBoastSend == 0)
                        {
                            Net_Data.GetInstance().m_nHelpAndBoastSend = -1;
                            if (nError == -17)
                                PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), "카카오톡 메시지 수신을 차단한 유저입니다.", "common2_icon_nono");
                            else if (nError == -31 || nError == -32)
                                PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), "카카오톡 메시지는\n1분 후 다시 보낼 수 있습니다.", "common2_icon_nono");
                            else if (nError == -11)
                                PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), "카카오톡을 탈퇴한 친구입니다.", "common2_icon_nono");
                            else if (nError == -14 || nError == -16)
                                PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), "메시지 수신을 차단한 유저입니다.", "common2_icon_nono");
                            else if (nError == 8 || nError == 10 || nError == -10 || nError == -12 || nError == -13 || nError == -100 || nError == -400 || nError == -451)
                                PopupBox.GetInstance().SetPopupBox_TypeC(null);	// 스마트폰이 변경될 경우 메일을 연동할 수 없습니다. 게임 종료 버튼만 생김
                            else
                                PopupBox.GetInstance().SetPopupBox_Error(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text1"), PopupCtrl.GetInstance().CallBackKakaoLogout);
                        }
                        else if (Net_Data.GetInstance().m_nHelpAndBoastSend == 1)
                        {
                            Net_Data.GetInstance().m_nHelpAndBoastSend = -1;
                            if (nError == -17)
                                PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), "카카오톡 메시지 수신을 차단한 유저입니다.", "common2_icon_nono");
                            else if (nError == -31 || nError == -32)
                                PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), "카카오톡 메시지는\n1분 후 다시 보낼 수 있습니다.", "common2_icon_nono");
                            else if (nError == -11)
                                PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), "카카오톡을 탈퇴한 친구입니다.", "common2_icon_nono");
                            else if (nError == -14 || nError == -16)
                                PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), "메시지 수신을 차단한 유저입니다.", "common2_icon_nono");
                            else if (nError == 8 || nError == 10 || nError == -10 || nError == -12 || nError == -13 || nError == -100 || nError == -400 || nError == -451) // 스마트폰 변경으로 인한 아이콘 연동해제 실패
                                PopupBox.GetInstance().SetPopupBox_TypeC(null);
                            else
                                PopupBox.GetInstance().SetPopupBox_Error(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text1"), PopupCtrl.GetInstance().CallBackKakaoLogout); //연결 해제
                        }
                        else if (Net_Data.GetInstance().m_nHelpAndBoastSend == 2)
                        {
                            // A social send failure ends the loop the same way as in the other
                            // handler. It clears bSocialPoint in both friend lists, reports
                            // progress and resets the counters, then counts the error and shows
                            // it.
                            int nFindIndex = Net_Data.GetInstance().m_nSocialSelect;
                            
                            if (FriendManagementDriven.GetInstance().m_TabPanel[(int)EnumList.KAKAOMODE.FRIEND].activeSelf == true)
                            {                                
                                Net_FriendManagement.ST_FRIEND_DATA stTemp1 = Net_FriendManagement.GetInstance().m_listGameFriendData[nFindIndex];
                                stTemp1.bSocialPoint = false;
                                Net_FriendManagement.GetInstance().m_listGameFriendData[nFindIndex] = stTemp1;

                                int nSubFindIndex = Net_FriendManagement.GetInstance().m_listKakaoFriendData.FindIndex(x => x.nUserIndex == stTemp1.nUserIndex);
                                if (nSubFindIndex != -1)
                                {
                                    Net_FriendManagement.ST_FRIEND_DATA stTemp2 = Net_FriendManagement.GetInstance().m_listKakaoFriendData[nSubFindIndex];
                                    stTemp2.bSocialPoint = false;
                                    Net_FriendManagement.GetInstance().m_listKakaoFriendData[nSubFindIndex] = stTemp2;
                                }
                            }
                            else
                            {
                                Net_FriendManagement.ST_FRIEND_DATA stTemp1 = Net_FriendManagement.GetInstance().m_listKakaoFriendData[nFindIndex];
                                stTemp1.bSocialPoint = false;
                                Net_FriendManagement.GetInstance().m_listKakaoFriendData[nFindIndex] = stTemp1;

                                int nSubFindIndex = Net_FriendManagement.GetInstance().m_listGameFriendData.FindIndex(x => x.nUserIndex == stTemp1.nUserIndex);
                                if (nSubFindIndex != -1)
                                {
                                    Net_FriendManagement.ST_FRIEND_DATA stTemp2 = Net_FriendManagement.GetInstance().m_listGameFriendData[nSubFindIndex];
                                    stTemp2.bSocialPoint = false;
                                    Net_FriendManagement.GetInstance().m_listGameFriendData[nSubFindIndex] = stTemp2;
                                }
                            }

                            AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.SOCIAL_SEND_POINT, Net_Data.GetInstance().m_nSocialSendMax);

                            Net_Data.GetInstance().m_nKakaoSendLoop = 0;
                            Net_Data.GetInstance().m_nSocialSendMax = 0;
                            Net_Data.GetInstance().m_nSocialSelect = (int)EnumList.INIT_NUM.INIT_MINUS_1;
                            Net_Data.GetInstance().m_nInvitationFail++;

                            if (nError == -17)  // 메세지 수신 차단
                            {
                                Net_Data.GetInstance().m_nKakaoBlockFail++;
                                string strText = BpTextResourceManager.GetInstance().GetStringWithKey("friendSocialSend_text5");
                                PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strText);
                            }
                            else if (nError == -32)  // 1일 전송 제한 횟수 초과
                            {
                                Net_Data.GetInstance().m_nKakaoTodayFail++;
                                string strText = BpTextResourceManager.GetInstance().GetStringWithKey("friendSocialSend_text4");
                                PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strText);
                            }
                            else if (nError == -11)  // 카카오톡 탈퇴 및 난독 
                            {
                                Net_Data.GetInstance().m_nKakaoLeaveFail++;
                                string strText = BpTextResourceManager.GetInstance().GetStringWithKey("friendSocialSend_text3");
                                PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strText);
                            }
                            else if (nError == -16)  // 메세지 차단
                            {
                                Net_Data.GetInstance().m_nKakaoBlockFail++;
                                string strText = BpTextResourceManager.GetInstance().GetStringWithKey("friendSocialSend_text2");
                                PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strText);
                            }
                            else if (nError == 8 || nError == 10 || nError == -10 || nError == -12 || nError == -13 || nError == -100 || nError == -400 || nError == -451)  // 스마트폰 변경
                            {
                                Net_Data.GetInstance().m_nKakaoDeviceFail++;
                                string strText = BpTextResourceManager.GetInstance().GetStringWithKey("friendSocialSend_text1");
                                PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strText);
                            }
                            else
                            {
                                PopupBox.GetInstance().SetPopupBox_Error(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text1"), PopupCtrl.GetInstance().CallBackKakaoLogout);
                            }
                        }
                        else if (Net_Data.GetInstance().m_nHelpAndBoastSend == 4)    //초대 수신 차단 추가
                        {
                            Net_Data.GetInstance().m_nHelpAndBoastSend = -1;
                            if (nError == -17)  //  메세지 차단
                                PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), "카카오톡 메시지 수신을 차단한 유저입니다.", "common2_icon_nono");
                             else if (nError == -31 || nError == -32) //일일/1분 전송 제한
                                PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), "카카오톡 메시지는\n1분 후 다시 보낼 수 있습니다.", "common2_icon_nono");
                             else if (nError == -11) //카톡 탈퇴
                                PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), "카카오톡을 탈퇴한 친구입니다.", "common2_icon_nono");
                             else if (nError == -14 ||nError == -16)
                                PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), "메시지 수신을 차단한 유저입니다.", "common2_icon_nono");
                             else if (nError == 8 || nError == 10 || nError == -10 || nError == -12 || nError == -13 || nError == -100 || nError == -400 || nError == -451)  // 스마트폰 변경
                                PopupBox.GetInstance().SetPopupBox_TypeC(null);
                             else
                                PopupBox.GetInstance().SetPopupBox_Error(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text1"), PopupCtrl.GetInstance().CallBackKakaoLogout);
                        }              
                        else
                        {
                            // Invite-loop failure: counts the failure and picks a friendInvite
                            // text by error code, filled with the friend's name. It then updates
                            // the reward box and either asks whether to go on or ends the loop.
                            Net_Data.GetInstance().m_nInvitationFail++;
                            int nText = 0;
                            string strText = string.Empty;
                            // Each known code raises its own Net_Data counter and sets nText. An
                            // unknown code shows the error popup and returns at once, so
                            // m_nKakaoSendMax and the selection stay as they were.
                            if (nError == -17)  //  메세지 차단
                            {
                               Net_Data.GetInstance().m_nKakaoBlockFail++;
                               nText = 0;
                            }
                            else if (nError == -31)  //1분 전송 제한
                            {
                                Net_Data.GetInstance().m_nKakaoDelayFail++;
                                nText = 2;
                            }
                            else if (nError == -32) //1일 전송 제한
                            {
                                Net_Data.GetInstance().m_nKakaoTodayFail++;
                                nText = 1;
                            }
                            else if (nError == -11) //카톡 탈퇴
                            {
                                Net_Data.GetInstance().m_nKakaoLeaveFail++;
                                nText = 4;
                            }
                            else if (nError == -16 ) 
                            {
                                Net_Data.GetInstance().m_nKakaoBlockFail++;
                                nText = 5;
                            }
                            else if (nError == 8 || nError == 10 || nError == -10 || nError == -12 || nError == -13 || nError == -100 || nError == -400 || nError == -451)  // 스마트폰 변경
                            {
                                Net_Data.GetInstance().m_nKakaoDeviceFail++;
                                nText = 3;
                            }
                            else
                            {
                                PopupBox.GetInstance().SetPopupBox_Error(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text1"), PopupCtrl.GetInstance().CallBackKakaoLogout);
                                return;
                            }

                            // Get_SelectFriend_Index(false) reads the first friend still selected
                            // without clearing it, the one this send was for. If no friend is
                            // selected, the -1 index throws.
                            strText = Net_FriendManagement.GetInstance().m_listNonMG2UserData[Get_SelectFriend_Index(false)].strKakaoName;
                            // nText picks the keys in reverse: 0 gives friendInvite_text6, 1 gives
                            // text5 and so on down to 5, which gives text1. Each key is filled
                            // with the friend's name.
                            switch (nText)
                            {
                                case 0:
                                    strText = BpTextResourceManager.GetInstance().GetStringWithKey("friendInvite_text6", strText);
                                    break;
                                case 1:
                                    strText = BpTextResourceManager.GetInstance().GetStringWithKey("friendInvite_text5", strText);
                                    break;
                                case 2:
                                    strText = BpTextResourceManager.GetInstance().GetStringWithKey("friendInvite_text4", strText);
                                    break;
                                case 3:
                                    strText = BpTextResourceManager.GetInstance().GetStringWithKey("friendInvite_text3", strText);
                                    break;
                                case 4:
                                    strText = BpTextResourceManager.GetInstance().GetStringWithKey("friendInvite_text2", strText);
                                    break;
                                case 5:
                                    strText = BpTextResourceManager.GetInstance().GetStringWithKey("friendInvite_text1", strText);
                                    break;
                            }
                            
                            if (Net_Data.GetInstance().m_bInvitationRewardBox == false)
                            {
                                Net_Data.GetInstance().m_bInvitationRewardBox = true;
                                PopupBox.GetInstance().SetInvitationRewardBox((int)EnumList.INVITATION_REWARD.SEND);
                            }
                            else
                            {
                                InvitationRewadPopup.GetInstance().InitInvitation();
                            }

                            // With more than one invite left, the user is asked, and
                            // Kakao_FinishedSendEvnet then either stops the loop (0) or moves on;
                            // with one left, Kakao_FinishedSend_Last ends the loop at once. For
                            // example, if three friends are selected and the second send fails,
                            // m_nKakaoSendMax is 2, so the popup asks before the third send.
                            if (Net_Data.GetInstance().m_nKakaoSendMax > 1)
                            {
                                PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_NO_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.CAUTION, string.Empty, strText, Kakao_FinishedSendEvnet, -1, 3350);
                            }
                            else
                            {
                                Kakao_FinishedSend_Last();
                            }
                        }                       
                    }
                    break;
                case SeldeTraAccount.SeldeTraAccountEventType.SendMessage_Fail_NotDefinedMessageType:
                    {
                    }
                    break;
                case SeldeTraAccount.SeldeTraAccountEventType.SendMessage_Fail_TimeLimit:
                    {
                    }
                    break;
                #endregion

                #region 카카오톡 글 남기기
                case SeldeTraAccount.SeldeTraAccountEventType.PostStory_forKakao_Success:
                    {
                        // 성공했더라도 일정 시간 기다린 후에 바로 버튼 활성화 하면 KOE10967 에러 발생
	                    Indicator.GetInstance().Disabled();
                        // The boast file is deleted on both results. On success the team page also
                        // returns to the origin, and every popup is cleared before the success
                        // message.
                        File_Mgr.FileManager.GetInstance().DeleteBoast();
                        TeamManagerment.GetInstance().m_TeamPage.transform.localPosition = new Vector3(0, 0, 0);
                        PopupBox.GetInstance().DeletePopupAll();
                        PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("Utility_text18"), "common2_ok_icon");
                    }
                    break;

                case SeldeTraAccount.SeldeTraAccountEventType.PostStory_forKakao_Fail:
                    {
		                Indicator.GetInstance().Disabled();
                        File_Mgr.FileManager.GetInstance().DeleteBoast();
                    }
                    break;
                #endregion
            }
        }

        /// <summary>
        /// Popup callback: a value of 0 does nothing. Any other value asks the SDK for another
        /// guest login, whose result comes back through GuestLogin_Success or GuestLogin_Fail.
        /// </summary>
        void GuestLoginEvent(int value)
        {
            if (value == 0) return;
            SeldeTraAccount.SeldeTraAccountManager.GetInstance().Request_GuestLogin();
        }

        /// <summary>
        /// Popup callback for the leave-cancel offer. 0 shows a notice whose button runs
        /// CallBack_GameLeaveCancel; any other value sends GAME_LEAVECANCEL.
        /// </summary>
        void CallBackLeaveCancel(int value)
        {
            if (value == 0)
            {
                PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), "탈퇴철회를 취소하였습니다.\n원활한 진행을 위해 타이틀화면으로 돌아갑니다", "common2_ok_icon", string.Empty, 
                    PopupCtrl.GetInstance().CallBack_GameLeaveCancel);
            }
            else
            {
                Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_LEAVECANCEL);
            }
        }

        /// <summary>
        /// Retry for a failed leave; value is not read. Locale 'tw' repeats the FB channel
        /// disconnect, and every other locale repeats the Kakao unregister. Each retry reports back
        /// through the disconnect or unregister cases, which can show this popup again.
        /// </summary>
        void LogOutFailEvnet(int value)
        {
            if (Game_Setting.Get_Local() == "tw")
            {
                SeldeTraAccount.SeldeTraAccountManager.GetInstance().Request_DisconnectChannel_forFB();
            }
            else
            {
                SeldeTraAccount.SeldeTraAccountManager.GetInstance().Request_Unregister_forKakao();
            }
        }

        /// <summary>
        /// Answer to the continue-after-failure popup. 0 ends the invite loop through
        /// Kakao_FinishedSend_Last. Any other value goes through Kakao_FinishedSendMessage, which
        /// still ends the loop when at most one invite is left.
        /// </summary>
        void Kakao_FinishedSendEvnet(int value)
        {
            if (value == 0)
            {
                Kakao_FinishedSend_Last();
                return;
            }

            Kakao_FinishedSendMessage(false);
        }

        /// <summary>
        /// An invite went to the first friend still selected, whom m_nKakaoSendMax still counts: at one it
        /// was the last (the invites end and the summary's OK is let through), else the next one selected is sent to.
        /// </summary>
        public void Kakao_FinishedSendMessage(bool bDelay = false)
        {
            // The count is read before either helper lowers it; Kakao_FinishedSend_Last and
            // Kakao_FinishedSend_Loop each subtract one themselves.
            if (1 >= Net_Data.GetInstance().m_nKakaoSendMax)
            {
                Kakao_FinishedSend_Last();
            }
            else
            {
                Kakao_FinishedSend_Loop();
            }
        }

        //카카오 초대 메시지 보냈을 때 - 마지막
        void Kakao_FinishedSend_Last()
        {
            // Ends the invite loop. Get_SelectFriend_Index() with its default true already
            // unselects the first selected friend and marks it bInvited, and the read and write
            // after it set the same two flags again. A friend must still be selected, since a -1
            // index throws. The invite list is then rebuilt, and m_nKakaoSendMax drops by one.
            int lastIndex = Get_SelectFriend_Index();
            Net_FriendManagement.ST_FRIEND_DATA kakaoData2 = Net_FriendManagement.GetInstance().m_listNonMG2UserData[lastIndex];
            kakaoData2.bSelected = false;
            kakaoData2.bInvited = true;
            Net_FriendManagement.GetInstance().m_listNonMG2UserData[lastIndex] = kakaoData2;

            FriendManagementDriven.GetInstance().InitKakaoInvitation(true);

            // Lowered only after the friend is marked, so the count reaches 0 exactly when the
            // last selected friend has been handled.
            Net_Data.GetInstance().m_nKakaoSendMax -= 1;
            // The reward view and indicator are reset only while the friend management screen is
            // showing; the invite button is enabled again on every path.
            if (ViewManager.GetInstance().m_eViewMode == eMANU.FRIENDMANAGE)
            {
                FriendManagementDriven.GetInstance().InitKakaoInvitationRewards();
                Indicator.GetInstance().Disabled();
            }
            Net_Data.GetInstance().m_bInvitationButton = true;
        }

        //카카오 초대 메시지 보냈을 때 - 루프
        void Kakao_FinishedSend_Loop()
        {
            // One step of the invite loop: marks the friend just sent to, finds the next selected
            // friend, lowers m_nKakaoSendMax and sends to that friend. Order matters: the first
            // call unselects the current friend, so the second call, which clears nothing, finds
            // the next one. For example, rows 3, 7 and 9 are selected with a max of 3. After row 3
            // this marks 3, finds 7 and leaves 2, and after row 7 it marks 7, finds 9 and leaves
            // 1.
            int lastIndex = Get_SelectFriend_Index();
            Net_FriendManagement.ST_FRIEND_DATA kakaoData2 = Net_FriendManagement.GetInstance().m_listNonMG2UserData[lastIndex];
            kakaoData2.bSelected = false;
            kakaoData2.bInvited = true;
            Net_FriendManagement.GetInstance().m_listNonMG2UserData[lastIndex] = kakaoData2;

            FriendManagementDriven.GetInstance().InitKakaoInvitation(true);

            // Called with false, so the next friend stays selected until its own result is
            // handled.
            int findValue = Get_SelectFriend_Index(false);

            Net_Data.GetInstance().m_nKakaoSendMax -= 1;

            // Locale 'tw' sends through the FB call using strFBMessageID, and every other locale
            // through the Kakao call using strKakaoID. The id used is kept in m_nKakaoSendID, and
            // the result returns through SendMessage_Success or SendMessage_Fail.
            if (Game_Setting.Get_Local() == "tw")
            {
                Net_Data.GetInstance().m_nKakaoSendID = Net_FriendManagement.GetInstance().m_listNonMG2UserData[findValue].strFBMessageID;
                SeldeTraAccount.SeldeTraAccountManager.GetInstance().Request_SendMessage_forFB(-1, Net_Data.GetInstance().m_nKakaoSendID, "NoString", BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text30"));
            }
            else
            {
                Net_Data.GetInstance().m_nKakaoSendID = Net_FriendManagement.GetInstance().m_listNonMG2UserData[findValue].strKakaoID;
                SeldeTraAccount.SeldeTraAccountManager.GetInstance().Request_SendMessage_forKakao(-1, Net_Data.GetInstance().m_nKakaoSendID, BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text30"), "2496", string.Empty, null);
            }

        }

        //카카오 소셜 보냈을 때
        public void Kakao_FinishedSocialSendMessage()
        {
            // Runs after one social-point send finishes. It clears bSocialPoint for the friend at
            // m_nSocialSelect in the visible tab's list and for the same user in the other list.
            // While m_nKakaoSendLoop is below m_nSocialSendMax, it starts the next send and
            // returns. For example, with the max at 3 and the loop at 0, three calls each start a
            // send and the fourth finishes the loop.
            int nFindIndex = Net_Data.GetInstance().m_nSocialSelect;
            if (FriendManagementDriven.GetInstance().m_TabPanel[(int)EnumList.KAKAOMODE.FRIEND].activeSelf == true)
            {

                Net_FriendManagement.ST_FRIEND_DATA stTemp1 = Net_FriendManagement.GetInstance().m_listGameFriendData[nFindIndex];
                stTemp1.bSocialPoint = false;
                Net_FriendManagement.GetInstance().m_listGameFriendData[nFindIndex] = stTemp1;

                int nSubFindIndex = Net_FriendManagement.GetInstance().m_listKakaoFriendData.FindIndex(x => x.nUserIndex == stTemp1.nUserIndex);
                if (nSubFindIndex != -1)
                {
                    Net_FriendManagement.ST_FRIEND_DATA stTemp2 = Net_FriendManagement.GetInstance().m_listKakaoFriendData[nSubFindIndex];
                    stTemp2.bSocialPoint = false;
                    Net_FriendManagement.GetInstance().m_listKakaoFriendData[nSubFindIndex] = stTemp2;
                }

                // m_nHelpAndBoastSend is set to 2 before any send, so the SDK result is routed to
                // the social branch of the message callbacks.
                if (Net_Data.GetInstance().m_nKakaoSendLoop < Net_Data.GetInstance().m_nSocialSendMax)
                {
                    Net_Data.GetInstance().m_nHelpAndBoastSend = 2;
                    int findValue = GetInstance().Get_SelectFriend_Index(false);
                    Net_Data.GetInstance().m_nKakaoSendLoop += 1;

                    // Friends marked bKakaoFriend get an SDK message first, and its success
                    // reaches SendMessage_Success, which requests FRIEND_BUDDYSOCIALPOINTSEND. For
                    // other friends that request is sent directly.
                    if (Net_FriendManagement.GetInstance().m_listGameFriendData[findValue].bKakaoFriend == true)
                    {
						if (Game_Setting.Get_Local() == "tw")
                        {
                            Net_Data.GetInstance().m_nKakaoSendID = Net_FriendManagement.GetInstance().m_listGameFriendData[findValue].strFBMessageID;
                            SeldeTraAccount.SeldeTraAccountManager.GetInstance().Request_SendMessage_forFB(-1, Net_Data.GetInstance().m_nKakaoSendID, "NoString", BpTextResourceManager.GetInstance().GetStringWithKey("friendpointPopup_text1"));
                        }
                        else
                        {
                            Net_Data.GetInstance().m_nKakaoSendID = Net_FriendManagement.GetInstance().m_listGameFriendData[findValue].strKakaoID;
                            SeldeTraAccount.SeldeTraAccountManager.GetInstance().Request_SendMessage_forKakao(-1, Net_Data.GetInstance().m_nKakaoSendID, SeldeTraAccount.SeldeTraAccountManager.GetInstance().MyUserInfo.NickName, BpTextResourceManager.GetInstance().GetStringWithKey("friendpointPopup_text1"));
                        }
                    }
                    else
                    {
						Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.FRIEND_BUDDYSOCIALPOINTSEND);
                    }
                    return;
                }
            }
            else
            {
                Net_FriendManagement.ST_FRIEND_DATA stTemp1 = Net_FriendManagement.GetInstance().m_listKakaoFriendData[nFindIndex];
                stTemp1.bSocialPoint = false;
                Net_FriendManagement.GetInstance().m_listKakaoFriendData[nFindIndex] = stTemp1;

                int nSubFindIndex = Net_FriendManagement.GetInstance().m_listGameFriendData.FindIndex(x => x.nUserIndex == stTemp1.nUserIndex);
                if (nSubFindIndex != -1)
                {
                    Net_FriendManagement.ST_FRIEND_DATA stTemp2 = Net_FriendManagement.GetInstance().m_listGameFriendData[nSubFindIndex];
                    stTemp2.bSocialPoint = false;
                    Net_FriendManagement.GetInstance().m_listGameFriendData[nSubFindIndex] = stTemp2;
                }

                if (Net_Data.GetInstance().m_nKakaoSendLoop < Net_Data.GetInstance().m_nSocialSendMax)
                {
                    Net_Data.GetInstance().m_nHelpAndBoastSend = 2;
                    int findValue = GetInstance().Get_SelectFriend_Index(false);
                    Net_Data.GetInstance().m_nKakaoSendLoop += 1;

                    if (Net_FriendManagement.GetInstance().m_listKakaoFriendData[findValue].bKakaoFriend == true)
                    {
						if (Game_Setting.Get_Local() == "tw")
                        {
                            Net_Data.GetInstance().m_nKakaoSendID = Net_FriendManagement.GetInstance().m_listKakaoFriendData[findValue].strFBMessageID;
                            SeldeTraAccount.SeldeTraAccountManager.GetInstance().Request_SendMessage_forFB(-1, Net_Data.GetInstance().m_nKakaoSendID, "NoString", BpTextResourceManager.GetInstance().GetStringWithKey("friendpointPopup_text1"));
                        }
                        else
                        {
                            Net_Data.GetInstance().m_nKakaoSendID = Net_FriendManagement.GetInstance().m_listKakaoFriendData[findValue].strKakaoID;
                            SeldeTraAccount.SeldeTraAccountManager.GetInstance().Request_SendMessage_forKakao(-1, Net_Data.GetInstance().m_nKakaoSendID, SeldeTraAccount.SeldeTraAccountManager.GetInstance().MyUserInfo.NickName, BpTextResourceManager.GetInstance().GetStringWithKey("friendpointPopup_text1"));
                        }
                    }
                    else
                    {
                        Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.FRIEND_BUDDYSOCIALPOINTSEND);
                    }
                    return;
                }
            }

            // Loop finished: achievement progress takes the full count, and the counters and
            // selection are reset. The SOCIAL reward box then opens, and both friend tabs are
            // rebuilt before the indicator is hidden.
            AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.SOCIAL_SEND_POINT, Net_Data.GetInstance().m_nSocialSendMax);
            Net_Data.GetInstance().m_nKakaoSendLoop = 0;
            Net_Data.GetInstance().m_nSocialSendMax = 0;
            Net_Data.GetInstance().m_nSocialSelect = (int)EnumList.INIT_NUM.INIT_MINUS_1;
            PopupBox.GetInstance().SetInvitationRewardBox((int)EnumList.INVITATION_REWARD.SOCIAL);
            FriendManagementDriven.GetInstance().InitFriendTab();
            FriendManagementDriven.GetInstance().InitSocialFriendTab(true);
            Indicator.GetInstance().Disabled();
        }
        #endregion

        /// <summary>
        /// Uses x and y, the screen or UI plane, unlike GetAngle, which uses x and z.
        /// </summary>
        public float Angle(Vector3 _px1, Vector3 _px2)
        {
            return Angle(_px1.x, _px1.y, _px2.x, _px2.y);
        }

        //좌표 두개를 사용하여 각도를 구함  
        public float Angle(float px1, float py1, float px2, float py2)
        {
            // Angle of the step from the first point to the second, in degrees counterclockwise
            // from +x, always within 0–360. Atan alone covers only -90 to 90, so a left-pointing
            // step adds 180 and a down-right step adds 360. For example, (1, 1) gives 45, (-1, 1)
            // gives 135, (-1, -1) gives 225 and (1, -1) gives 315. Two equal points fall into the
            // dx == 0 branch with dy not above 0 and give 270.
            float dx = px2 - px1;
            float dy = py2 - py1;
            float rad = 0;

            if (dx == 0)
            {
                if (dy > 0)
                    rad = Mathf.PI / 2;
                else
                    rad = Mathf.PI * 3 / 2;
            }
            else if (dy == 0)
            {
                if (dx > 0)
                    rad = 0;
                else
                    rad = Mathf.PI;
            }
            else if (dx < 0)
                rad = Mathf.Atan(dy / dx) + Mathf.PI;
            else if (dy < 0)
                rad = Mathf.Atan(dy / dx) + Mathf.PI * 2;
            else
                rad = Mathf.Atan(dy / dx);

            float degree = rad * 180 / Mathf.PI;
            return degree;
        }

        /// <summary>
        /// Draws a line graph from sprite segments under _root. Point i sits at an even x step of
        /// line_add.x / (size - 1) and at height line_add.y * value / _maxvalue, both offset by
        /// _startpos. Each segment starts at point i, turns to face point i + 1, and is as wide as
        /// the gap plus 1.5. List entries beyond size - 1 are left as they are.
        /// </summary>
        public void Draw_ValueLineSprite(int[] _value, int _maxvalue, Vector3 _startpos, Vector3 _endpos, Transform _root, GameObject _lineobj, ref List<GameObject> _lineOjbLiList)
        {
            GameObject lineobj;
            Transform linedata;            
            int maxvalue = _maxvalue;
            Vector3 line_add = _endpos - _startpos;
            int size = _value.Length;
            Vector3[] pos = new Vector3[size];
            float[] degree = new float[size];
            float[] distance = new float[size];
            // At least two values are needed for a finite step; with one, size - 1 is 0 and the
            // float division has no finite result.
            float sizexy = line_add.x / (size - 1);

            for (int i = 0; i < size; i++)
            {
                // For example, values {0, 50, 100} with max 100, start (0, 0) and end (200, 100)
                // give points (0, 0), (100, 50) and (200, 100). Both segments then turn about 26.6
                // degrees and are (int)(111.8 + 1.5) = 113 wide. The new Vector3 has z 0, so each
                // point takes its z from _startpos.
                pos[i] = new Vector3(sizexy * i, (line_add.y * _value[i]) / maxvalue);
                pos[i] += _startpos;
            }

            for (int i = 0; i < size-1; i++)
            {
                degree[i] = GetInstance().Angle(pos[i], pos[i + 1]);
                distance[i] = Vector3.Distance(pos[i],pos[i+1])+1.5f;           //1.5f는 노드 두점 사이에 여유공간
            }

            for (int i = 0; i < size - 1; i++)
            {
                lineobj = null;
                // Entry i is reused when the list already has one, so calling again with the same
                // list moves the old segments instead of cloning new ones.
                if (_lineOjbLiList.Count > i)
                {                    
                    lineobj = _lineOjbLiList[i];
                }
                if (lineobj == null)
                {
                    lineobj = UnityEngine.Object.Instantiate(_lineobj);
                    _lineOjbLiList.Add(lineobj);
                }

                linedata = lineobj.transform;
                // Setting the parent before the local values makes localPosition, localScale and
                // localRotation relative to _root.
                linedata.parent = _root;
                linedata.localPosition = pos[i];
                linedata.localScale = Vector3.one;
                linedata.localRotation = Quaternion.Euler(new Vector3(0, 0, degree[i]));
                // The sprite's width is the segment length truncated to a whole pixel count.
                lineobj.GetComponent<UISprite>().width = (int)distance[i];
            }
        }

        #region 인코딩/디코딩
        /// <summary>
        /// Expands run-length text written by Encode: '*N=c' becomes N copies of c, and other
        /// characters pass through. For example, 'ab*4=cd' becomes 'abccccd'. The '=' must lie
        /// within ten characters of the '*' and N must be digits, or Substring or int.Parse throws.
        /// </summary>
        public static string Decode(string toDecode)
        {
            int i, j;
            int decodingNum = 0;
            int decodingNum2 = 0;
            string decodingString = string.Empty;

            for (i = 0; i < toDecode.Length; i++)
            {
                if (toDecode[i] == '*')
                {
                    for (j = 0; j < 10; j++)
                    {
                        // decodingNum is the distance from '*' to '='; the run count is the digits
                        // between them.
                        if (toDecode[i + j] == '=')
                        {
                            decodingNum = j;
                            break;
                        }
                    }
                    decodingNum2 = int.Parse(toDecode.Substring(i + 1, decodingNum - 1));

                    for (j = 0; j < decodingNum2; j++)
                    {
                        decodingString = string.Format("{0}{1}", decodingString, toDecode[i + decodingNum + 1]);
                    }
                    // Skips the marker, count, '=' and run character, and with the loop's own i++
                    // moves past the whole '*N=c' group. In the example, '*' at 2 and '=' at 4 put
                    // i at 5, and the next character read is 'd' at 6.
                    i = i + decodingNum + 1;
                    continue;
                }
                decodingString = string.Format("{0}{1}", decodingString, toDecode[i]);
            }

            return decodingString;
        }

        /// <summary>
        /// Replaces each run of two or more equal characters with '*N=c' and copies single
        /// characters as they are. For example, 'aaab' becomes '*3=ab', and 'aa' becomes the longer
        /// '*2=a'. The input must not be empty, since toEncode[0] throws, and must not contain '*',
        /// which Decode reads as a run marker.
        /// </summary>
        public static string Encode(string toEncode)
        {
            string encodingString = string.Empty;
            int sameLoop = 1;
            char sameChar = toEncode[0];
            for (int i = 1; i < toEncode.Length; i++)
            {
                if (sameChar == toEncode[i])
                {
                    sameLoop++;
                }
                else
                {
                    if (sameLoop == 1)
                    {
                        encodingString = string.Format("{0}{1}", encodingString, sameChar);
                    }
                    else
                    {
                        encodingString = string.Format("{0}*{1}={2}", encodingString, sameLoop, sameChar);
                    }
                    sameLoop = 1;
                    sameChar = toEncode[i];
                }
            }

            // Writes the final run, which the loop never writes because it only writes when the
            // character changes.
            if (sameLoop == 1)
            {
                encodingString = string.Format("{0}{1}", encodingString, sameChar);
            }
            else
            {
                encodingString = string.Format("{0}*{1}={2}", encodingString, sameLoop, sameChar);
            }

            return encodingString;
        }

        #endregion

        /// <summary>
        /// Integer division by 100000 leaves the leading digit of a six-digit index. 200123 gives 2
        /// and PITCHHER; 100045, 99999 and 300000 all give BATTER.
        /// </summary>
        public int Get_PlayerType(int _playeridx)
        {
            if (_playeridx / 100000 == 2)
                return (int)EnumList.PLAYERTYPE.PITCHHER;
            return (int)EnumList.PLAYERTYPE.BATTER;
        }
        #region 로딩 + 번들로 이동 = Texture

        // 기본 Texture
        public UnityEngine.Texture Get_FaceTexture()
        {
			return AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_skin_face/face"));
        }

        /// <summary>
        /// Falls back to 'bat_1_D' when the item's own bat texture is not found, so a missing
        /// bundle entry still draws a bat.
        /// </summary>
        public UnityEngine.Texture Get_BatTexture(int _itemIndex)
        {
            UnityEngine.Texture texture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_skin_bat/bat_{0}_D", _itemIndex));
            if (texture == null)
            {
                texture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_skin_bat/bat_1_D"));
            }
            return texture;
        }

        public UnityEngine.Texture Get_def_HandTexture()
        {
            return AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_skin_hand/defence_hand"));
        }

        public UnityEngine.Texture Get_HandTexture()
        {
            return AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_skin_hand/hand"));
        }

        public UnityEngine.Texture Get_FaceMapTexture()
        {
            return AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_skin_face/all_face_map"));
        }

        public UnityEngine.Texture Get_BatGloveTexture(int _itemIndex)
        {
            return AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_skin_hand/batglove_g_{0}", _itemIndex));
        }

        public UnityEngine.Texture Get_GloveTexture(int _itemIndex)
        {
            return AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_skin_glove/glove_{0}_D", _itemIndex));
        }

        /// <summary>
        /// Tries the texture named for _index first. When that is missing, _index is read as a team
        /// index, and the team's nUniformIndex names the fallback, which can itself return null.
        /// </summary>
        public UnityEngine.Texture Get_UniformTexture(string _home, int _index)
        {
            UnityEngine.Texture texture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_skin_uniform/body_{0}_{1}_D", _home, _index));
            if (texture == null)
            {
                string TexName = string.Format("c_skin_uniform/body_{0}_{1}_D", _home, SingleTeamData.GetInstance().m_stTeamInfo.GetTeamInfo(_index).nUniformIndex);                
                return AssetBundleManager.GetInstance().LoadAsset_Texture(TexName);
            }

            return texture;
        }

        /// <summary>
        /// Same two-step lookup as Get_UniformTexture: the helmet for _index, then the one named by
        /// that team's nUniformIndex.
        /// </summary>
        public UnityEngine.Texture Get_HelmetTexture(int _index)
        {
            UnityEngine.Texture texture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_skin_helmet/helmet_H_{0}_D", _index));
            if (texture == null)
            {
                string TexName = string.Format("c_skin_helmet/helmet_H_{0}_D", SingleTeamData.GetInstance().m_stTeamInfo.GetTeamInfo(_index).nUniformIndex);
                return AssetBundleManager.GetInstance().LoadAsset_Texture(TexName);
            }

            return texture;
        }

        /// <summary>
        /// Same two-step lookup, always for the 'H' cap variant.
        /// </summary>
        public UnityEngine.Texture Get_CapTexture(int _index)
        {
            UnityEngine.Texture texture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_skin_cap/cap_{0}_{1}_D", "H", _index));
            if (texture == null)
            {
                string TexName = string.Format("c_skin_cap/cap_{0}_{1}_D", "H", SingleTeamData.GetInstance().m_stTeamInfo.GetTeamInfo(_index).nUniformIndex);                
                return AssetBundleManager.GetInstance().LoadAsset_Texture(TexName);
            }

            return texture;
        }

        /// <summary>
        /// Same two-step lookup as Get_UniformTexture, keyed by side and index.
        /// </summary>
        public UnityEngine.Texture Get_RunnerTexture(string _home, int _index)
        {
            UnityEngine.Texture texture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("g_skin_runner/Runner_{0}_{1}", _home, _index));
            if (texture == null)
            {
                string TexName = string.Format("g_skin_runner/Runner_{0}_{1}", _home, SingleTeamData.GetInstance().m_stTeamInfo.GetTeamInfo(_index).nUniformIndex);                
                return AssetBundleManager.GetInstance().LoadAsset_Texture(TexName);
            }

            return texture;
        }

        /// <summary>
        /// Same two-step lookup as Get_UniformTexture, keyed by side and index.
        /// </summary>
        public UnityEngine.Texture Get_CatcherTexture(string _home, int _index)
        {
            UnityEngine.Texture texture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("g_skin_catcher/Catcher_{0}_{1}", _home, _index));
            if (texture == null)
            {
                string TexName = string.Format("g_skin_catcher/Catcher_{0}_{1}", _home, SingleTeamData.GetInstance().m_stTeamInfo.GetTeamInfo(_index).nUniformIndex);                
                return AssetBundleManager.GetInstance().LoadAsset_Texture(TexName);
            }

            return texture;
        }

        public UnityEngine.Texture Get_FielderTexture(string _home, int _index)
        {
            UnityEngine.Texture texture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("g_skin_fielder/Fielder_{0}_{1}", _home, _index));
            if (texture == null)
            {
                string TexName = string.Format("g_skin_catcher/Catcher_{0}_{1}", _home, SingleTeamData.GetInstance().m_stTeamInfo.GetTeamInfo(_index).nUniformIndex);
                return AssetBundleManager.GetInstance().LoadAsset_Texture(TexName);
            }
            
            return texture;
        }

        /// <summary>
        /// Event textures have no fallback, so a missing name returns null to the caller.
        /// </summary>
        public UnityEngine.Texture Get_EventUniformTexture(int _index)
        {
            string TexName = string.Format("c_skin_homeRun/Event_Uniform_{0}", _index);
            return AssetBundleManager.GetInstance().LoadAsset_Texture(TexName);
        }

        public UnityEngine.Texture Get_EventHelmetTexture(int _index)
        {
            string TexName = string.Format("c_skin_homeRun/Event_Helmet_{0}", _index);
            return AssetBundleManager.GetInstance().LoadAsset_Texture(TexName);
        }
        #endregion

        public int Get_Item_Active_Price(int index)
        {
            int weather = 0;
            float value = index * (weather * 0.01f);
            return index - (int)value;
        }

        public int Get_Item_Disable_Price(int index)
        {
            int weather = 0;
            float value = index * (weather * 0.01f);
            return (int)value - index;
        }

        /// <summary>
        /// Stores an int XOR-masked in a rotating slot. pos cycles through 0–4, and the mask i is
        /// (4 + the four byte values) * 27 * pos % 255, kept as checksum. The four bytes go to pos,
        /// pos + 2, pos + 4 and pos + 6, each XORed with i, so data.data needs at least 11 bytes.
        /// For example, value 1 moving to pos 1 gives i = 5 * 27 = 135. It stores 134 at data[1]
        /// and 135 at data[3], data[5] and data[7].
        /// </summary>
        public static void G_SetInt(Data_Base.stDATAINT data, int value)
        {
            int i = 4;
            data.pos = (data.pos + 1) % 5;
            // pos only goes negative if it already was, in which case the modulo keeps it negative
            // and this resets it to 0.
            if (data.pos < 0)
                data.pos = 0;
            byte[] temp = BitConverter.GetBytes(value);            
            i += temp[0];
            i += temp[1];
            i += temp[2];
            i += temp[3];
            // This cannot overflow: the sum is at most 4 + 4 * 255 = 1024, and 1024 * 27 * 4 fits
            // easily in an int. At pos 0 the mask is 0, so the bytes are stored as they are.
            i *= 27 * data.pos;
            i = i % 255;
            data.checksum = i;
            data.data[data.pos+6] = (byte)(temp[3] ^ i);
            data.data[data.pos + 4] = (byte)(temp[2] ^ i);
            data.data[data.pos + 2] = (byte)(temp[1] ^ i);
            data.data[data.pos] = (byte)(temp[0] ^ i);
        }
        /// <summary>
        /// Reverses G_SetInt using the stored checksum and pos. It returns the value last set only
        /// if nothing has changed checksum, pos or those four bytes since. BitConverter is used on
        /// both sides, so byte order matches on any machine.
        /// </summary>
        public static int G_GetInt(Data_Base.stDATAINT data)
        {
            int i=0;
            int z = 0;
            i = data.checksum;
            byte[] temp = new byte[4];
            temp[0] = (byte)(data.data[data.pos] ^ i);
            temp[1] = (byte)(data.data[data.pos+2] ^ i);
            temp[2] = (byte)(data.data[data.pos+4] ^ i);
            temp[3] = (byte)(data.data[data.pos+6] ^ i);
            z=BitConverter.ToInt32(temp,0);
            return z;
        }

        /// <summary>
        /// Same scheme as G_SetInt for a float's four bytes, but pos cycles through 0–24, so
        /// data.data needs at least 31 bytes. The largest product, 1024 * 27 * 24, still fits in an
        /// int.
        /// </summary>
        public static void G_SetFloat(Data_Base.stDATAFLOAT data, float value)
        {
            int i = 4;
            data.pos = (data.pos + 1) % 25;
            if (data.pos < 0)
                data.pos = 0;
            byte[] temp = BitConverter.GetBytes(value);
            i += temp[0];
            i += temp[1];
            i += temp[2];
            i += temp[3];
            i *= 27 * data.pos;
            i = i % 255;
            data.checksum = i;
            data.data[data.pos + 6] = (byte)(temp[3] ^ i);
            data.data[data.pos + 4] = (byte)(temp[2] ^ i);
            data.data[data.pos + 2] = (byte)(temp[1] ^ i);
            data.data[data.pos] = (byte)(temp[0] ^ i);
        }
        /// <summary>
        /// Reverses G_SetFloat by rebuilding the exact bit pattern, so the float comes back
        /// unchanged.
        /// </summary>
        public static float G_GetFloat(Data_Base.stDATAFLOAT data)
        {
            int i = 0;
            float z = 0f;
            i = data.checksum;
            byte[] temp = new byte[4];
            temp[0] = (byte)(data.data[data.pos] ^ i);
            temp[1] = (byte)(data.data[data.pos + 2] ^ i);
            temp[2] = (byte)(data.data[data.pos + 4] ^ i);
            temp[3] = (byte)(data.data[data.pos + 6] ^ i);
            z = BitConverter.ToSingle(temp, 0);
            return z;
        }

        /// <summary>
        /// Counts schedule weeks up to and including the first week in which more than one team has
        /// a score of -1, for the current difficulty. Each week adds 1, and each week where the
        /// user's team has -1 subtracts 1. For example, two fully scored weeks followed by a week
        /// where four other teams have -1 give 1 + 1 + 1 = 3. If the user's team is among them, the
        /// result is 2.
        /// </summary>
        public int GetNowGameCount()
        {
            int machCnt = 0;
            int MaxMachCnt = Data_Base.PennantData.GetInstance().m_stSchedule.m_nMaxWeeks[PennantData.GetInstance().m_stSchedule.difficulty];
            int tempValue = 0;
            int week = 0;
            int team = 0;
            for (week = 0; week < MaxMachCnt; week++)
            {
                tempValue = 0;
                for (team = 0; team < Data_Base.PennantData.GetInstance().m_stSchedule.m_nMaxTeam; team++)
                {
                    if (Data_Base.PennantData.GetInstance().m_stSchedule.scheduleScore[team, week] == -1)
                    {
                        tempValue += 1;
                        // 플레이 게임 안하는 팀이면
                        if (Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx == team)
                        {
                            machCnt -= 1;
                        }
                    }
                }
                machCnt += 1;
                if (1 < tempValue)
                {
                    break;
                }
            }
            return machCnt;
        }

        /// <summary>
        /// Finds the first friend with bSelected set in m_listNonMG2UserData. With
        /// _bKakaoSelectDelete true, the default, that friend is unselected and marked bInvited, so
        /// repeated calls walk the selection one friend at a time. With false the list is left as
        /// it is. Returns -1, changing nothing, when no friend is selected.
        /// </summary>
        public int Get_SelectFriend_Index(bool _bKakaoSelectDelete = true)
        {
            int findValue = Net_FriendManagement.GetInstance().m_listNonMG2UserData.FindIndex(x => x.bSelected == true);
            if (findValue != -1 && _bKakaoSelectDelete == true)
            {
                Net_FriendManagement.ST_FRIEND_DATA stTemp = Net_FriendManagement.GetInstance().m_listNonMG2UserData[findValue];
                stTemp.bSelected = false;
                stTemp.bInvited = true;
                Net_FriendManagement.GetInstance().m_listNonMG2UserData[findValue] = stTemp;
            }

            return findValue;
        }

        /// <summary>
        /// Turns a grade number into a bracketed grade name in its NGUI color; grade 1 has no
        /// color. Grades other than 1, 2, 3, 4, 11 and 12 return an empty string.
        /// </summary>
        public string Get_GradeText(int grade)
        {
            switch (grade)
            {
                case 1:
                    return string.Format("({0})", BpTextResourceManager.GetInstance().GetStringWithKey("CardEnchantPopup_text15"));
                case 2:
                    return string.Format("[ff8400]({0})[-][-]", BpTextResourceManager.GetInstance().GetStringWithKey("CardEnchantPopup_text16"));
                case 3:
                    return string.Format("[ff3c00]({0})[-][-]", BpTextResourceManager.GetInstance().GetStringWithKey("CardEnchantPopup_text17"));
                case 12:
                    return string.Format("[00d2c1]({0})[-][-]", BpTextResourceManager.GetInstance().GetStringWithKey("CardEnchantPopup_text18"));
                case 11:
                    return string.Format("[ffc600]({0})[-][-]", BpTextResourceManager.GetInstance().GetStringWithKey("CardEnchantPopup_text19"));
                case 4:
                    return string.Format("[fc00ff]({0})[-][-]", BpTextResourceManager.GetInstance().GetStringWithKey("CardEnchantPopup_text20"));
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Plain grade names from the CardGradeName keys for the same six grades; any other grade
        /// gives an empty string.
        /// </summary>
        public string Get_GradeText2(int grade)
        {
            switch (grade)
            {
                case 1:
                    return BpTextResourceManager.GetInstance().GetStringWithKey("CardGradeName_text0");
                case 2:
                    return BpTextResourceManager.GetInstance().GetStringWithKey("CardGradeName_text1");
                case 3:
                    return BpTextResourceManager.GetInstance().GetStringWithKey("CardGradeName_text2");
                case 12:
                    return BpTextResourceManager.GetInstance().GetStringWithKey("CardGradeName_text3");
                case 11:
                    return BpTextResourceManager.GetInstance().GetStringWithKey("CardGradeName_text4");
                case 4:
                    return BpTextResourceManager.GetInstance().GetStringWithKey("CardGradeName_text5");
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Colored CardMixPage labels for the six grades; Get_GradeText4 below returns the same
        /// labels without color tags.
        /// </summary>
        public string Get_GradeText3(int grade)
        {
            switch (grade)
            {
                case 1:
                    return string.Format("{0}", BpTextResourceManager.GetInstance().GetStringWithKey("CardMixPage_label5"));
                case 2:
                    return string.Format("[ff8400]{0}[-]", BpTextResourceManager.GetInstance().GetStringWithKey("CardMixPage_label8"));
                case 3:
                    return string.Format("[ff3c00]{0}[-]", BpTextResourceManager.GetInstance().GetStringWithKey("CardMixPage_label7"));
                case 12:
                    return string.Format("[00d2c1]{0}[-]", BpTextResourceManager.GetInstance().GetStringWithKey("CardMixPage_label6"));
                case 11:
                    return string.Format("[ffc600]{0}[-]", BpTextResourceManager.GetInstance().GetStringWithKey("CardMixPage_label4"));
                case 4:
                    return string.Format("[fc00ff]{0}[-]", BpTextResourceManager.GetInstance().GetStringWithKey("CardMixPage_label3"));
                default:
                    return string.Empty;
            }
        }

        public string Get_GradeText4(int grade)
        {
            switch (grade)
            {
                case 1:
                    return string.Format("{0}", BpTextResourceManager.GetInstance().GetStringWithKey("CardMixPage_label5"));
                case 2:
                    return string.Format("{0}", BpTextResourceManager.GetInstance().GetStringWithKey("CardMixPage_label8"));
                case 3:
                    return string.Format("{0}", BpTextResourceManager.GetInstance().GetStringWithKey("CardMixPage_label7"));
                case 12:
                    return string.Format("{0}", BpTextResourceManager.GetInstance().GetStringWithKey("CardMixPage_label6"));
                case 11:
                    return string.Format("{0}", BpTextResourceManager.GetInstance().GetStringWithKey("CardMixPage_label4"));
                case 4:
                    return string.Format("{0}", BpTextResourceManager.GetInstance().GetStringWithKey("CardMixPage_label3"));
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Applies a reward to local data and refreshes the matching top-bar counter. For GUNY,
        /// CASH, MAGU and SOCIALPOINT the amount added is index, not count. USEITEM inserts an item
        /// with serial, count and item id index. Equipment, background, uniform, texture and player
        /// rewards change nothing here.
        /// </summary>
        public void Set_ItemGet(int type, int index, int count, long serial)
        {
            switch (type)
            {
                case (int)EnumList.REWARD_TYPE.GUNY:
                    UserInfo.GetInstance().DB_Set_UserInfo_Guny((int)UserInfo.GetInstance().m_stUserInfo.nGuny + index);
                    Frame_Top.GetInstance().CallBackGunyReflash();
                    break;
                case (int)EnumList.REWARD_TYPE.CASH:
                    UserInfo.GetInstance().DB_Set_UserInfo_Cash((int)UserInfo.GetInstance().m_stUserInfo.nCash + index);
                    Frame_Top.GetInstance().CallBackCashReflash();
                    break;
                case (int)EnumList.REWARD_TYPE.MAGU:
                    MaguBallData.GetInstance().m_stMaguBat.nCount += index;
                    Frame_Top.GetInstance().CallBackBatReflash();
                    break;
                case (int)EnumList.REWARD_TYPE.SOCIALPOINT:
                    UserInfo.GetInstance().DB_Set_UserInfo_SocialPoint(UserInfo.GetInstance().m_stUserInfo.nSocialPoint + index);
                    Frame_Top.GetInstance().CallBackSocialReflash();
                    break;
                case (int)EnumList.REWARD_TYPE.USEITEM:
                    UserInfo.GetInstance().DB_Insert_UseItem(serial, count, index);
                    break;
                case (int)EnumList.REWARD_TYPE.EQUIPMENT:
                    break;
                case (int)EnumList.REWARD_TYPE.BACKGROUND:
                case (int)EnumList.REWARD_TYPE.Card_UniForm:
                case (int)EnumList.REWARD_TYPE.TEXTURE:
                    break;
                case (int)EnumList.REWARD_TYPE.PLAYER:
                    break;
            }
        }

        /// <summary>
        /// Scrambles text: one key character is added to each UTF-8 byte, wrapping modulo 256, and
        /// the bytes are Base64 encoded. The key index is (i % key length) - 1, with -1 taken as
        /// the last index. Byte 0 therefore uses the last key character, byte 1 the first and byte
        /// 2 the second, and so on around the key. A null input is treated as the text 'none'.
        /// </summary>
        public static string BPEncrypt_Base64(string plainText)
        {
            if (plainText == null)
                plainText = "none";
            
            byte[] clientTemp = System.Text.Encoding.UTF8.GetBytes(plainText);
            byte[] encrypted = new byte[clientTemp.Length];
            for (int i = 0; i < clientTemp.Length; ++i)
            {
                char str_encrypted = (char)clientTemp[i];
                int n = i % m_nClientKey.Length - 1;
                char str_clientKey = m_nClientKey[n < 0 ? m_nClientKey.Length - 1 : n];
                str_encrypted = (char)(str_encrypted + str_clientKey);
                // The cast to byte keeps only the low eight bits of the sum, and the matching
                // subtraction in BPDecrypt_Base64 wraps the same way, so it restores the original
                // byte.
                encrypted[i] = (byte)str_encrypted;
            }
            return System.Convert.ToBase64String(encrypted);
        }


        /// <summary>
        /// Undoes BPEncrypt_Base64: decodes the Base64, subtracts the same key character from each
        /// byte modulo 256 and reads the result as UTF-8. Input that is not valid Base64 makes
        /// Convert.FromBase64String throw FormatException.
        /// </summary>
        public static string BPDecrypt_Base64(string encryptedText)
        {
            byte[] clientTemp;
            if (encryptedText == null)
                clientTemp = System.Text.Encoding.UTF8.GetBytes("none");
            else
                clientTemp = System.Convert.FromBase64String(encryptedText);

            byte[] decrypted = new byte[clientTemp.Length];
            for (int i = 0; i < clientTemp.Length; ++i)
            {
                char str_encrypted = (char)clientTemp[i];
                int n = i % m_nClientKey.Length - 1;
                char str_clientKey = m_nClientKey[n < 0 ? m_nClientKey.Length - 1 : n];
                str_encrypted = (char)(str_encrypted - str_clientKey);
                decrypted[i] = (byte)str_encrypted;
            }
            return System.Text.Encoding.UTF8.GetString(decrypted);
        }

        /// <summary>
        /// Cuts a substring measured in UTF-16 bytes: o_Start and o_Length count bytes, two per
        /// character for most text. For example, 'ABCD' is 8 bytes, so MidH('ABCD', 2, 4) returns
        /// 'BC'. o_Length 0 means up to the end, and a length longer than the whole text is cut to
        /// its byte count. o_Start plus o_Length beyond the end throws.
        /// </summary>
        public static string MidH(string o_Target, int o_Start, int o_Length)
        {
            byte[] Temp11;
            Temp11 = System.Text.Encoding.GetEncoding("utf-16").GetBytes(o_Target);

            if (Temp11.Length < o_Length)
                o_Length = Temp11.Length;

            if (o_Length == 0)
            {
                return System.Text.Encoding.GetEncoding("utf-16").GetString(Temp11, o_Start, Temp11.Length - o_Start);
            }
            else
            {
                return System.Text.Encoding.GetEncoding("utf-16").GetString(Temp11, o_Start, o_Length);
            }
        }

        /// <summary>
        /// Shows the not-enough-money popup for a price type. A GUNY shortage stores CASH in
        /// m_nPricebuyTab and a CASH shortage stores GUNY, before the popup appears, so the value
        /// is set before any button can fire PriceBuyEvent. Over upgrade popups, or the mail page
        /// for CASH, it uses the free-form popup; otherwise the standard one. NOITEM shows a yes-no
        /// popup with no callback.
        /// </summary>
        public void PriceChecking(int priceType)
        {
            switch (priceType)
            {
                case (int)EnumList.PRICE_CHECKING.GUNY:
                    {
                        if (UpGradeEffectPopup.pInstance != null)
                        {
                            Net_Data.GetInstance().m_nPricebuyTab = (int)EnumList.PLAYER_BUY_TAB.CASH;  //굶이 구매 인지 Cash구매인지 물어보는 게 대부분이라 캐쉬로 고정
                            String temp = BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_0");
                            PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_NO_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, temp, PopupCtrl.GetInstance().PriceBuyEvent, -1, 3330, -710);
                        }
                        else if (GradeUpRetryPopup.pInstance != null)
                        {
                            Net_Data.GetInstance().m_nPricebuyTab = (int)EnumList.PLAYER_BUY_TAB.CASH;  //굶이 구매 인지 Cash구매인지 물어보는 게 대부분이라 캐쉬로 고정
                            String temp = BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_0");
                            PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_NO_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, temp, PopupCtrl.GetInstance().PriceBuyEvent, -1, 3330, -710);
                        }
                        else
                        {
                            Net_Data.GetInstance().m_nPricebuyTab = (int)EnumList.PLAYER_BUY_TAB.CASH;  //굶이 구매 인지 Cash구매인지 물어보는 게 대부분이라 캐쉬로 고정
                            PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_0"), "common2_icon_nono", string.Empty, PopupCtrl.GetInstance().PriceBuyEvent, -1000);
                        }
                    }
                    break;

                case (int)EnumList.PRICE_CHECKING.CASH:
                    {
                        if (UpGradeEffectPopup.pInstance != null)
                        {
                            Net_Data.GetInstance().m_nPricebuyTab = (int)EnumList.PLAYER_BUY_TAB.GUNY;
                            String temp = BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_1");
                            PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_NO_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, temp, PopupCtrl.GetInstance().PriceBuyEvent, -1, 3330, -710);
                        }
                        else if (GradeUpRetryPopup.pInstance != null)
                        {
                            Net_Data.GetInstance().m_nPricebuyTab = (int)EnumList.PLAYER_BUY_TAB.GUNY;
                            String temp = BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_1");
                            PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_NO_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, temp, PopupCtrl.GetInstance().PriceBuyEvent, -1, 3330, -710);
                        }
                        else if (MailPage.pInstance != null)
                        {
                            Net_Data.GetInstance().m_nPricebuyTab = (int)EnumList.PLAYER_BUY_TAB.GUNY;
                            String temp = BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_1");
                            PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_NO_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, temp, PopupCtrl.GetInstance().PriceBuyEvent, -1, 3330, -710);
                        }
                        else
                        {
                            Net_Data.GetInstance().m_nPricebuyTab = (int)EnumList.PLAYER_BUY_TAB.GUNY;
                            PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_1"), "common2_icon_nono", string.Empty, PopupCtrl.GetInstance().PriceBuyEvent, -1000);
                        }
                    }
                    break;

                case (int)EnumList.PRICE_CHECKING.NOITEM:
                    {
                        String temp = BpTextResourceManager.GetInstance().GetStringWithKey("PriceBuyPopup_text7");
                        PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_NO_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, temp, null, -1, -1);
                    }
                    break;
            }
        }

        public void AppQuit()
        {
            // Sets timeScale to 0 before quitting. In the Unity editor Application.Quit is
            // ignored, so only the freeze takes effect there.
            Time.timeScale = 0f;			//All Stop

            Application.Quit();

        }

        /// <summary>
        /// Sets bFlag on every event popup entry by reading each element, changing it and writing
        /// it back by index. Active_EventPopup and EventPopupBuyCheck both skip entries whose bFlag
        /// is set.
        /// </summary>
        public void InitEventPopup()
        {
            int i = 0;
            Net_Data.stEVENT_DATA stTemp = new Net_Data.stEVENT_DATA();
            for (i = 0; i < Net_Data.GetInstance().m_stEventPopup.Count; i++)
            {
                stTemp = new Net_Data.stEVENT_DATA();
                stTemp = Net_Data.GetInstance().m_stEventPopup[i];
                stTemp.bFlag = true;
                Net_Data.GetInstance().m_stEventPopup[i] = stTemp;
            }
        }

        /// <summary>
        /// Shows at most one event popup of the given aType per call. An entry qualifies while its
        /// time is ahead, bOpenExit is clear, it is not index 8001 during a month event, and bFlag
        /// is clear. A never-closed entry is marked closed and opened; a closed one reopens only
        /// when its ActiveType is NONE_EXIT. While the new-mission popup is pending, entries are
        /// marked but not shown.
        /// </summary>
        public void Active_EventPopup(int Type)
        {
            bool bActive = false;
            int i = 0;
            bool bActvie_NewMission = false;
            Net_Data stData = Net_Data.GetInstance();
            stData.m_OpenEventPopup = false;
            if (Director.MenuDirector.GetInstance().m_bShowNewMissionPopup == true)
            {
                bActvie_NewMission = true;
            }
            for (i = 0; i < stData.m_stEventPopup.Count; i++)
            {
                bActive = false;
                if (stData.m_stEventPopup[i].aType == Type)
                {
                    // An entry expires once Time.realtimeSinceStartup, truncated to whole seconds,
                    // reaches its time value.
                    if ((stData.m_stEventPopup[i].time - (int)Time.realtimeSinceStartup) > 0)
                    {
                        if (stData.m_stEventPopup[i].bOpenExit == true)
                        {
                            bActive = true;
                        }

                        if ((stData.m_stEventPopup[i].index == 8001) && (Data_Base.UserInfo.GetInstance().IsMonthEvent() == true))
                        {
                           bActive = true;
                        }

                        if (bActive == false)
                        {
                            if (stData.m_stEventPopup[i].bFlag == false)
                            {
                                if (stData.m_stEventPopup[i].bClose == false)
                                {
                                    Net_Data.stEVENT_DATA stTemp;
                                    stTemp = new Net_Data.stEVENT_DATA();
                                    stTemp = stData.m_stEventPopup[i];
                                    stTemp.bClose = true;
                                    // Setting bOpenExit stops this method from opening the entry
                                    // again; bClose makes a later call use the NONE_EXIT rule.
                                    stTemp.bOpenExit = true;
                                    stData.m_stEventPopup[i] = stTemp;
                                    if (bActvie_NewMission == false)
                                    {
                                        PopupBox.GetInstance().SetEventBox(Net_Data.GetInstance().m_stEventPopup[i], true);
                                    }

                                    break;
                                }
                                else
                                {
                                    if (stData.m_stEventPopup[i].ActiveType == (int)EnumList.SERVER_LOGIN_TYPE.NONE_EXIT)
                                    {
                                        Net_Data.stEVENT_DATA stTemp;
                                        stTemp = new Net_Data.stEVENT_DATA();
                                        stTemp = stData.m_stEventPopup[i];
                                        stTemp.bOpenExit = true;
                                        stData.m_stEventPopup[i] = stTemp;
                                        if (bActvie_NewMission == false)
                                        {
                                            PopupBox.GetInstance().SetEventBox(Net_Data.GetInstance().m_stEventPopup[i], true);
                                        }

                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The mission popup runs after the loop, so every matching entry is already marked
            // when the return-user mission and the DAILY_SPECIAL lobby status take over.
            if (bActvie_NewMission == true)
            {
                Director.MenuDirector.GetInstance().m_bShowNewMissionPopup = false;
                Frame_Top.GetInstance().Click_MissionNewReturnUser();
                MainLobbyPage lobbypage = MainLobbyPage.GetInstance();
                if (lobbypage != null)
                {
                    lobbypage.SetPopupStatus((int)EnumList.LOBBY_POPUP.DAILY_SPECIAL);
                }
            }
        }

        /// <summary>
        /// Marks bought events. Every unexpired, unflagged entry whose buyTab and buyType match
        /// gets bFlag set, and 'EventPopup_Buy_' plus its index is stored as 1 in PlayerPrefs. A
        /// buyIndex of INIT_MINUS_1 matches any index; otherwise buyIndex must equal index. There
        /// is no break, so every matching entry is marked, not just the first.
        /// </summary>
        public void EventPopupBuyCheck(int index = 0, int tab = 0, int type = 0)
        {
            int i = 0;
            for (i = 0; i < Net_Data.GetInstance().m_stEventPopup.Count; i++)
            {
                if ((Net_Data.GetInstance().m_stEventPopup[i].time - (int)Time.realtimeSinceStartup) > 0)
                {
                    if (Net_Data.GetInstance().m_stEventPopup[i].bFlag == false)
                    {
						if (Net_Data.GetInstance().m_stEventPopup[i].buyTab == tab)
                        {
	                        if (Net_Data.GetInstance().m_stEventPopup[i].buyType == type)
	                        {
		                        if (Net_Data.GetInstance().m_stEventPopup[i].buyIndex == (int)EnumList.INIT_NUM.INIT_MINUS_1)
		                        {
			                        Net_Data.stEVENT_DATA stTemp;
			                        stTemp = new Net_Data.stEVENT_DATA();
			                        stTemp = Net_Data.GetInstance().m_stEventPopup[i];
			                        stTemp.bFlag = true;
			                        Net_Data.GetInstance().m_stEventPopup[i] = stTemp;
			                        PlayerPrefs.SetInt(string.Format("EventPopup_Buy_{0}", stTemp.index), 1);
		                        }
		                        else if (Net_Data.GetInstance().m_stEventPopup[i].buyIndex == index)
		                        {
			                        Net_Data.stEVENT_DATA stTemp;
			                        stTemp = new Net_Data.stEVENT_DATA();
			                        stTemp = Net_Data.GetInstance().m_stEventPopup[i];
			                        stTemp.bFlag = true;
			                        Net_Data.GetInstance().m_stEventPopup[i] = stTemp;
			                        PlayerPrefs.SetInt(string.Format("EventPopup_Buy_{0}", stTemp.index), 1);
		                        }
		                        
	                        }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// In the shop view the given arguments are replaced by values read from the shop's current
        /// tab. Right becomes the selected product's id, tab2 its buy tab and type its quest type,
        /// and these go to EventPopupBuyCheck. Outside the shop, index and tab pass through with
        /// type 0.
        /// </summary>
        public void Set_EventItem_Buy(int index = 0, int tab = 0, int type = 0)
        {
            if (ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP)
            {                
                int Left = 0;
                int Right = 0;
                int tab2 = (int)EnumList.PLAYER_BUY_TAB.FREE;
                type = (int)EnumList.QUEST_TYPE.NONE;
                // Middle tabs read their selection at m_nSelect[tab + 1]; the CARD tab instead
                // reads m_nSelect at a PRODUCT_SHOP_SELECTMODE index.
                if (NewShopPage.GetInstance().m_nMiddleTab == (int)EnumList.PRODUCT_SHOP.BAT)           //타격장
                {
                    Left = NewShopPage.GetInstance().m_nSelect[(int)EnumList.PRODUCT_SHOP.BAT + 1];
                    Right = CardShopData.GetInstance().m_stCardShop.stGoodsUseItem[Left].nIdx;
                    tab2 = (int)EnumList.PLAYER_BUY_TAB.GUNY;
                    type = (int)EnumList.QUEST_TYPE.ITEM;
                }
                else if (NewShopPage.GetInstance().m_nMiddleTab == (int)EnumList.PRODUCT_SHOP.BAL)     //보급
                {
                    Left = NewShopPage.GetInstance().m_nSelect[(int)EnumList.PRODUCT_SHOP.BAL + 1];
                    Right = CardShopData.GetInstance().m_stCardShop.stGoodsPackageItem[Left].nIdx;
                    tab2 = (int)EnumList.PLAYER_BUY_TAB.GUNY;
                    type = (int)EnumList.QUEST_TYPE.ITEM;
                }
                else if (NewShopPage.GetInstance().m_nMiddleTab == (int)EnumList.PRODUCT_SHOP.MAGU)     //마구
                {
                    Left = NewShopPage.GetInstance().m_nSelect[(int)EnumList.PRODUCT_SHOP.MAGU + 1];
                    Right = Data_Base.GunyCashData.GetInstance().m_stBatExchangeList[Left].nIndex;
                    tab2 = (int)EnumList.PLAYER_BUY_TAB.GUNY;
                    type = (int)EnumList.QUEST_TYPE.MAGU;
                }
                else if (NewShopPage.GetInstance().m_nMiddleTab == (int)EnumList.PRODUCT_SHOP.EQUIP)     //장비
                {
                    Left = NewShopPage.GetInstance().m_nSelect[(int)EnumList.PRODUCT_SHOP.EQUIP + 1];
                    Right = Net_Data.GetInstance().m_stShopEquipData[Left].nIndex;
                    tab2 = (int)EnumList.PLAYER_BUY_TAB.GUNY;
                    type = (int)EnumList.QUEST_TYPE.EQUIP;
                }
                else if (NewShopPage.GetInstance().m_nMiddleTab == (int)EnumList.PRODUCT_SHOP.GUNY)     //굶이
                {
                    Left = NewShopPage.GetInstance().m_nSelect[(int)EnumList.PRODUCT_SHOP.GUNY + 1];
                    Right = Data_Base.GunyCashData.GetInstance().m_stGunyExchangeList[Left].nIndex;
                    tab2 = (int)EnumList.PLAYER_BUY_TAB.GUNY;
                    type = (int)EnumList.QUEST_TYPE.GUNY;
                }
                else if (NewShopPage.GetInstance().m_nMiddleTab == (int)EnumList.PRODUCT_SHOP.CASH)     //캐쉬
                {
                    // In the CASH tab the product comes from the list for the current magu shop
                    // mode. A mode matching none of them leaves Right at 0 and tab2 at FREE, while
                    // type still becomes CASH.
                    if (MaguballShop.GetInstance().m_nMaguShop_Type == (int)EnumList.MAGUBALL_MODE.MONTH)
                    {
                        Right = Data_Base.GunyCashData.GetInstance().m_stMonthlyCashPurchaseList[NewShopPage.GetInstance().m_nPremiumItem_Select].nIndex;
                        tab2 = (int)EnumList.PLAYER_BUY_TAB.MONTHTABLE;
                    }
                    else if (MaguballShop.GetInstance().m_nMaguShop_Type == (int)EnumList.MAGUBALL_MODE.BASIC)
                    {
                        Left = NewShopPage.GetInstance().m_nSelect[(int)EnumList.PRODUCT_SHOP.CASH + 1];
                        Right = Data_Base.GunyCashData.GetInstance().m_stCashPurchaseList[Left].nIndex;
                        tab2 = (int)EnumList.PLAYER_BUY_TAB.CASH;
                    }
                    else if (MaguballShop.GetInstance().m_nMaguShop_Type == (int)EnumList.MAGUBALL_MODE.DISCOUNT)
                    {
                        Right = Data_Base.GunyCashData.GetInstance().m_stBargainSaleList[NewShopPage.GetInstance().m_nDiscountItem_Select].nIndex;
                        tab2 = (int)EnumList.PLAYER_BUY_TAB.BARGAINTABLE;
                    }
                    else if (MaguballShop.GetInstance().m_nMaguShop_Type == (int)EnumList.MAGUBALL_MODE.CHARACT)
                    {
                        Right = Data_Base.GunyCashData.GetInstance().m_stSmartPackageList[0].nGoodsIndex;
                        tab2 = (int)EnumList.PLAYER_BUY_TAB.PACKAGE;
                    }
                    type = (int)EnumList.QUEST_TYPE.CASH;
                }
                else if (NewShopPage.GetInstance().m_nMiddleTab == (int)EnumList.PRODUCT_SHOP.CARD)     //선수
                {
                    if (NewShopPage.GetInstance().m_LowPanel[(int)EnumList.PRODUCT_SHOP_SELECTMODE.NEW].activeSelf == true)
                    {
                        Left = NewShopPage.GetInstance().m_nSelect[(int)EnumList.PRODUCT_SHOP_SELECTMODE.NEW];
                        Right = CardShopData.GetInstance().m_stCardShop.stGoodsPlayer[Left].nIdx;
                        tab2 = (int)EnumList.PLAYER_BUY_TAB.GUNY;
                    }
                    else
                    {
                        Left = NewShopPage.GetInstance().m_nSelect[(int)EnumList.PRODUCT_SHOP_SELECTMODE.COLLABO];
                        Right = CardShopData.GetInstance().m_stCardShop.stGoodsEventPlayer[Left].nIdx;
                        tab2 = (int)EnumList.PLAYER_BUY_TAB.COLLABOTABLE;
                    }
                    type = (int)EnumList.QUEST_TYPE.ITEM;
                }
                GetInstance().EventPopupBuyCheck(Right, tab2, type);
            }
            else
            {
                GetInstance().EventPopupBuyCheck(index, tab, 0);
            }
        }

        //임시
        public void Debug_Chat(string _str)
        {
            // Adds a SYSTEM_NOTICE line to the chat; Clear runs first so every other field starts
            // from its reset value.
            csChatData chatData = new csChatData();
            chatData.Clear();
            chatData.m_eType = eCHAT_TYPE.SYSTEM_NOTICE;
            chatData.m_strText = _str;
            Chat_Manager.GetInstance().AddChat(chatData);
        }

        public bool PauseTimeCheck(bool _flag)
        {
            if (_flag)
            {
                return false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Loads from the bundle only when the texture is empty or its name differs from strName,
        /// so repeated calls with the same name skip the load.
        /// </summary>
        public void Set_Texture(UITexture _texture, string strName)
        {
            if (_texture.mainTexture == null)
            {
                _texture.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(strName);
            }
            else if (_texture.mainTexture.name != strName)
            {
                _texture.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(strName);
            }
        }

        //등급 이넘값 변경
        public static EnumList.eCARD_GRADE GetGrade(int _grade)
        {
            // Maps grade numbers 1–6 to eCARD_GRADE. Anything else gives NONE, including grades 11
            // and 12, which the color and text helpers above do handle.
            EnumList.eCARD_GRADE grade = EnumList.eCARD_GRADE.NONE;
            switch (_grade)
            {
                //등급변경
                case 1:
                    grade = EnumList.eCARD_GRADE.NORMAL;
                    break;
                case 2:
                    grade = EnumList.eCARD_GRADE.SPEACIAL;
                    break;
                case 3:
                    grade = EnumList.eCARD_GRADE.RARE;
                    break;
                case 4:
                    grade = EnumList.eCARD_GRADE.PLATINUM;
                    break;
                case 5:
                    grade = EnumList.eCARD_GRADE.LEGEND;
                    break;
                case 6:
                    grade = EnumList.eCARD_GRADE.ELITE;
                    break;
            }
            return grade;
        }

        /// <summary>
        /// Turns 0–255 channels into Unity's 0–1 range. A channel of 0 or less becomes 0, and
        /// values above 255 come out above 1. For example, (255, 128, 0) gives (1, 0.502, 0). The
        /// default alpha of 255 gives an opaque color. Any other alpha goes to Color without the
        /// /255, so half transparency needs 0.5, not 128.
        /// </summary>
        public Color Get_RGB_TO_INT(float _R, float _G, float _B, float _A = 255)
        {
            if (_R <= 0f) _R = 0f;
            else _R /= 255f;
            if (_G <= 0f) _G = 0f;
            else _G /= 255f;
            if (_B <= 0f) _B = 0f;
            else _B /= 255f;
            if (_A == 255f) return new Color(_R, _G, _B);
            return new Color(_R, _G, _B, _A);
        }

        #region 명명규칙이 없는 TEXT ID(key) 직접 설정
        /// <summary>
        /// Sets the text of a named child label. A non-null _Key is looked up and takes priority
        /// over text. If both are null, or no such label exists, nothing changes.
        /// </summary>
        public void SetLabel(GameObject _root, string _LabelName, string _Key, string text = null)
        {
            UILabel lab = ObjectTools.findChild<UILabel>(_root, _LabelName, true);
            if (lab != null)
            {
                if (_Key != null)
                {
                    lab.text = BpTextResourceManager.GetInstance().GetStringWithKey(_Key);
                }
                else if (text != null)
                {
                    lab.text = text;
                }
            }
        }
        #endregion

        /// <summary>
        /// Maps groups of OBJ_TYPE values to their MIDDLEPURPOSE description key; types not listed
        /// return an empty string.
        /// </summary>
        public string Get_MiddleText(int index)
        {
            BpTextResourceManager textManager = BpTextResourceManager.GetInstance();
            switch (index)
            {
                case (int)EnumList.OBJ_TYPE.NORMAL_NORMAL:
                case (int)EnumList.OBJ_TYPE.PLUS_NORMAL:
                case (int)EnumList.OBJ_TYPE.PRO:
                    return BpTextResourceManager.GetInstance().GetStringWithKey("MIDDLEPURPOSE_DESC_04");
                case (int)EnumList.OBJ_TYPE.NORMAL_SPEACIAL:
                case (int)EnumList.OBJ_TYPE.PLUS_SPEACIAL:
                case (int)EnumList.OBJ_TYPE.SPECIAL:
                    return BpTextResourceManager.GetInstance().GetStringWithKey("MIDDLEPURPOSE_DESC_04");
                case (int)EnumList.OBJ_TYPE.NORMAL_RARE:
                case (int)EnumList.OBJ_TYPE.PLUS_RARE:
                case (int)EnumList.OBJ_TYPE.RARE:
                    return BpTextResourceManager.GetInstance().GetStringWithKey("MIDDLEPURPOSE_DESC_04");
                case (int)EnumList.OBJ_TYPE.NORMAL_ELITE:
                case (int)EnumList.OBJ_TYPE.PLUS_ELITE:
                case (int)EnumList.OBJ_TYPE.ELITE:
                    return BpTextResourceManager.GetInstance().GetStringWithKey("MIDDLEPURPOSE_09");
                case (int)EnumList.OBJ_TYPE.PLUS:
                case (int)EnumList.OBJ_TYPE.PLUS_PRO:
                case (int)EnumList.OBJ_TYPE.PLUS_PREMIUM:
                    return BpTextResourceManager.GetInstance().GetStringWithKey("MIDDLEPURPOSE_DESC_04");
                case (int)EnumList.OBJ_TYPE.MONEY_PIGGY:
                case (int)EnumList.OBJ_TYPE.MONEY_DOLL:
                case (int)EnumList.OBJ_TYPE.CASH_CAMP_METAL:
                    return BpTextResourceManager.GetInstance().GetStringWithKey("MIDDLEPURPOSE_10");
                case (int)EnumList.OBJ_TYPE.MONEY_DAILY:
                case (int)EnumList.OBJ_TYPE.MONEY_AD:
                case (int)EnumList.OBJ_TYPE.CASH_COIN:
                    return BpTextResourceManager.GetInstance().GetStringWithKey("MIDDLEPURPOSE_10");
                case (int)EnumList.OBJ_TYPE.POWER_MAGUBALL:
                case (int)EnumList.OBJ_TYPE.CASH_COIN_GOLD:
                case (int)EnumList.OBJ_TYPE.MONEY_BAR:
                    return BpTextResourceManager.GetInstance().GetStringWithKey("MIDDLEPURPOSE_DESC_04");
                case (int)EnumList.OBJ_TYPE.MONEY_COIN:
                case (int)EnumList.OBJ_TYPE.CASH_PACKAGE_METAL:
                case (int)EnumList.OBJ_TYPE.CASH_PACKAGE_GOLD:
                    return BpTextResourceManager.GetInstance().GetStringWithKey("MIDDLEPURPOSE_11");
            }
            return string.Empty;
        }

        /// <summary>
        /// Only for locale 'tw': finds parent under root, then child under parent, and moves the
        /// child by (x, y) in its local space.
        /// </summary>
        public static void setOffsetForTw(GameObject root, string parent, string child, 
            float x, float y)
        {
            if (Game_Setting.Get_Local().Equals("tw"))
            {
                GameObject parentObject = ObjectTools.findChild(root, parent);
                if (parentObject != null)
                {
                    setOffsetForTw(ObjectTools.findChild(parentObject, child).transform, x, y);
                }
            }
        }

        /// <summary>
        /// For locale 'tw', moves the named child of root by (x, y); a missing child is skipped.
        /// </summary>
        public static void setOffsetForTw(GameObject root, string name, 
            float x, float y)
        {
            if (Game_Setting.Get_Local().Equals("tw"))
            {
                GameObject target = ObjectTools.findChild(root, name);
                if (target != null)
                {
                    setOffsetForTw(target.transform, x, y);
                }
            }
        }

        /// <summary>
        /// Adds the offset to localPosition and leaves z unchanged. Each overload checks the locale
        /// itself, so calling this one directly also does nothing outside 'tw'.
        /// </summary>
        public static void setOffsetForTw(Transform trans, 
            float x, float y)
        {
            if (Game_Setting.Get_Local().Equals("tw"))
            {
                Vector3 localPos = trans.localPosition;
                localPos.x += x;
                localPos.y += y;
                trans.localPosition = localPos;
            }
        }

    }
}
