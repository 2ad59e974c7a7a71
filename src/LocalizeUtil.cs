/*
 * Holds one static string-to-string table, null until something assigns it.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocalizeUtil {

    static public Dictionary<string, string> data;
}
