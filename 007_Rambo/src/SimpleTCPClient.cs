/*
 * Declares a Unity MonoBehaviour at global scope that has no members.
 */
using UnityEngine;
using System.Net.Sockets; 

public class SimpleTCPClient : MonoBehaviour
{
}
