/*
 * Declares an empty MonoBehaviour with no fields, methods or callbacks.
 */
using UnityEngine;

public class ClanTools : MonoBehaviour
{
}
