using UnityEngine;
using System.Collections.Generic;

public class Data_Loader
{
}
