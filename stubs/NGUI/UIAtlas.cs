// Replacement of NGUI's UIAtlas, written from the game's callers: an atlas object, only named and looked up.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
