/*
 * Names two int-backed type codes, create and ready; zero matches neither.
 */
using UnityEngine;

namespace Network {
    public enum E_WITHDEMY_TYPE : int    { 
        DEMY_CREATE = 1,
        DEMY_READY = 2,
    }
}
