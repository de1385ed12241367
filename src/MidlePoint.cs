/*
 * Marks the middle of a turn piece; the piece puts it back under itself when it is reset.
 */
using UnityEngine;

public class MidlePoint : MonoBehaviour {
}
