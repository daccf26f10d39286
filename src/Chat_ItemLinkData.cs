using UnityEngine;
using System.Collections.Generic;

public class Chat_ItemLinkData : MonoBehaviour
{
}
