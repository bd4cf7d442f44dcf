/*
 * Declares an empty MonoBehaviour that, as shown, gives its object no behaviour.
 */
using UnityEngine;

public class KeyBoardSingle : MonoBehaviour
{
}
