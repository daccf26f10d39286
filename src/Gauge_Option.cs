using UnityEngine;
using System.Collections.Generic;

public class Gauge_Option : MonoBehaviour
{
}
