/*
 * Declares an empty Unity component with no fields or behavior.
 */
using UnityEngine;

public class NewFriendList : MonoBehaviour {
}
