using UnityEngine;
using System.Collections.Generic;

public class PlayerCard_Piece : MonoBehaviour
{
}
