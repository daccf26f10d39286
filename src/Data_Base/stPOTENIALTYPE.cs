/*
 * A record with an index, name, description and icon, plus two 2-byte arrays for type and value
 * that Clear reallocates zero-filled.
 */
using UnityEngine;

namespace Data_Base
{
    public struct stPOTENIALTYPE
    {
        public int idx;
        public string name;
        public string desc;

        public byte[] type;
        public byte[] value;

        public int icon;

        public void Clear()
        {
            idx = 0;
            name = string.Empty;
            desc = string.Empty;

            type = new byte[2];
            value = new byte[2];

            icon = 0;
        }
    }
}
