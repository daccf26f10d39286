using UnityEngine;
using System.Collections.Generic;

public class UserGradeNotice : MonoBehaviour
{
}
