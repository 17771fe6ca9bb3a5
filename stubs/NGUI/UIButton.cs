// Replacement of NGUI's UIButton, written from the game's callers: only looked up with GetComponent.
using UnityEngine;

public class UIButton : MonoBehaviour
{
}
