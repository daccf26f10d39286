// The engine's stand-in: placeholder until the stand-in lands.
namespace UnityEngine { }
