/*
 * Declares an empty UnityIOSBridge class with no members.
 */
using UnityEngine;

public class UnityIOSBridge 
{
}
