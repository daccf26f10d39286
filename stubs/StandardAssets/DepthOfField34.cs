// Stand-in for the Unity standard assets' image effect: depth of field on a camera, switched on and off by enabled; nothing is drawn.
using UnityEngine;

public class DepthOfField34 : MonoBehaviour
{
}
