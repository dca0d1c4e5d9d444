/*
 * Declares an empty plain class with no members and no Unity base.
 */
using UnityEngine;

public class ConfigInitializer
{
}
